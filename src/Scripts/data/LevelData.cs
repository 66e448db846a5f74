/*
 * Reads a level definition from an XML TextAsset under Resources/Maps/Full into plain data
 * objects. The root's attributes give level-wide settings. Its direct Cell, Wall, Switch, Tutorial
 * and Gun children each become one list entry. Any of those children can carry one Movement
 * element, whose Path children become MovePath segments. LoadLevel wraps the parsed result in a
 * WindowData for the Game_Type_01 scene. The file also holds the plain data classes, the LinkHole
 * base behaviour and MovePath.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;


public class LevelData {
	/*-----------------------------------------------------------------------------------------
	 	Public Member Variables
	-----------------------------------------------------------------------------------------*/
	// Storys
	public string						mapPath					= string.Empty;
	
	// Map data
	public int							levelType				= -1;
	/// <summary>
	/// These lists are only appended to, so loading the same instance twice doubles every entry.
	/// </summary>
	public List<CellData>				cellDataList			= new List<CellData>();
	public List<WallData>				wallDataList			= new List<WallData>();
	public List<SwitchData>				switchDataList			= new List<SwitchData>();
	public List<TutorialData>			tutorialDataList		= new List<TutorialData>();
	public List<GunData>				gunDataList				= new List<GunData>();
	public string						viewSize				= string.Empty;
	/// <summary>
	/// Stays zero unless the root has an ai_delay attribute.
	/// </summary>
	public Vector2						defaultAIDelay			= Vector2.zero;
	public string						title					= string.Empty;
	
	// Loading
	public string						loadingImg				= string.Empty;
	public string						loadingText01			= string.Empty;
	public string						loadingText02			= string.Empty;
	public string						loadingText03			= string.Empty;
	
	// Score
	public List<Vector2>				scoreGapList			= new List<Vector2>();

	public int							chapterIndex			= 1;
	public int							levelIndex				= 1;

	/*-----------------------------------------------------------------------------------------
	 	Public Member Functions
	-----------------------------------------------------------------------------------------*/
	public LevelData (string mapPath, int chapterIndex, int levelIndex) {
		this.mapPath		= mapPath;
		this.chapterIndex	= chapterIndex;
		this.levelIndex		= levelIndex;
	}

	/// <summary>
	/// The path is relative to Maps/Full and has no extension, as Resources.Load expects. Returns
	/// false only when no TextAsset exists there, in which case nothing is filled.
	/// </summary>
	public bool LoadLevelData(string path) {
		XmlElement xmlRoot = loadXMLElement("Maps/Full/" + path);
		
		if(xmlRoot != null) {
			loadLevelData(xmlRoot);
			loadCellData(xmlRoot);
			loadWallData(xmlRoot);
			loadSwitchData(xmlRoot);
			loadTutorialData(xmlRoot);
			loadGunData(xmlRoot);
			
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Returns null when the map file is missing. Otherwise the WindowData carries the chapter, the
	/// level and this object under iChapterIndex, iLevelIndex and LevelData.
	/// </summary>
	public WindowData LoadLevel() {
		if( LoadLevelData( mapPath ) ) {
			WindowData nextData = new WindowData( "Game_Type_01" );
			
			if( nextData!= null ) {
				nextData.Add( "iChapterIndex", this.chapterIndex );
				nextData.Add( "iLevelIndex", this.levelIndex );
				nextData.Add( "LevelData", this );		
			}
				return nextData;
		}
		
		return null;
	}

	/// <summary>
	/// Example: chapter 3, level 7 gives "c3_7".
	/// </summary>
	public static string GetLevelSigniture(int chapterIndex, int levelIndex) {
		return "c" + chapterIndex + "_" + levelIndex;
	}

	/// <summary>
	/// Level 20 or above ends a chapter: (2, 20) gives chapter 3, while (2, 5) stays at chapter 2.
	/// </summary>
	public static int GetNextChapter(int curChapter, int curLevel) {
		if (curLevel >= 20) {
			return curChapter + 1;
		}

		return curChapter;
	}

	/// <summary>
	/// Paired with GetNextChapter: (2, 20) gives level 1, while (2, 5) gives level 6.
	/// </summary>
	public static int GetNextLevel(int curChapter, int curLevel) {
		if (curLevel >= 20) {
			return 1;
		}

		return curLevel + 1;
	}

	/*-----------------------------------------------------------------------------------------
	 	Private Member Functions
	-----------------------------------------------------------------------------------------*/
	private XmlElement loadXMLElement(string path) {
		XmlDocument xdoc	= null;
		XmlElement xRoot	= null;

		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if(textAsset != null) {
			xdoc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while the text is
			// parsed.
			xdoc.XmlResolver = null;
			xdoc.Load(new StringReader(textAsset.ToString()));
			xRoot = xdoc.DocumentElement;
		}
		else {
			return null;
		}
		
		return xRoot;
	}

	private void loadLevelData(XmlElement xmlRoot) {		
		string type = xmlRoot.GetAttribute("type");
		// A missing type leaves levelType at -1.
		if(!string.IsNullOrEmpty(type)) {
			levelType = int.Parse(type);
		}
		
		title		= xmlRoot.GetAttribute ("title");
		viewSize	= xmlRoot.GetAttribute ("view_size");
		string defaultDelay = xmlRoot.GetAttribute ("ai_delay");
		// The value is "x,y". For "0.5, 1.2", the parts are trimmed and parsed with the invariant
		// culture, giving (0.5, 1.2).
		if( !defaultDelay.Equals( string.Empty ) ) {
			string[] delayList = defaultDelay.Split( new[]{","}, StringSplitOptions.RemoveEmptyEntries );

			defaultAIDelay.x = float.Parse(delayList[0].Trim (), CultureInfo.InvariantCulture);
			defaultAIDelay.y = float.Parse(delayList[1].Trim (), CultureInfo.InvariantCulture);
		}
		
		
		// Loading
		string img = xmlRoot.GetAttribute("loading_img");
		string txt1 = xmlRoot.GetAttribute("loading_text_01");
		string txt2 = xmlRoot.GetAttribute("loading_text_02");
		string txt3 = xmlRoot.GetAttribute("loading_text_03");
		// Each loading field changes only when its attribute is non-empty, so absent attributes
		// keep the empty default.
		if( !img.Equals (string.Empty ) ) {
			loadingImg		= img;
		}
		if( !txt1.Equals (string.Empty ) ) {
			loadingText01	= txt1;
		}
		if( !txt2.Equals (string.Empty ) ) {
			loadingText02	= txt2;
		}
		if( !txt3.Equals (string.Empty ) ) {
			loadingText03	= txt3;
		}
		
		// Score
		string score = xmlRoot.GetAttribute ("score");
		if( !score.Equals(string.Empty ) ) {
			// Groups are comma-separated and the numbers within a group are space-separated. "100
			// 3, 200 2" gives (100,3) and (200,2). A group with fewer than two numbers is skipped,
			// and any third number is ignored.
			string[] gapDataList = score.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);

			foreach( string gapData in gapDataList ) {
				string[] origDataList = gapData.Split(new[]{" "}, StringSplitOptions.RemoveEmptyEntries );;

				if(origDataList.Length >= 2) {
					scoreGapList.Add (new Vector2(float.Parse (origDataList[0], CultureInfo.InvariantCulture), float.Parse (origDataList[1], CultureInfo.InvariantCulture)));
				}
			}
		}
	}
	
	private void loadCellData(XmlElement xmlRoot) {
		// Only direct children of the root are visited, and the element name must match exactly,
		// including case.
		foreach (XmlElement xNode in xmlRoot) {
			if (xNode.Name.Equals("Cell")) {
				cellDataList.Add (getCellData (xNode));
			}
		}
	}

	private void loadTutorialData(XmlElement xmlRoot) {
		foreach (XmlElement xNode in xmlRoot) {
			if (xNode.Name.Equals("Tutorial")) {
				tutorialDataList.Add (getTutorial (xNode));
			}
		}
	}

	// Load Data
	private void loadWallData(XmlElement xmlRoot) {
		foreach (XmlElement xNode in xmlRoot) {
			if (xNode.Name.Equals("Wall")) {
				wallDataList.Add (getWallData (xNode));
			}
		}
	}
	
	private void loadSwitchData(XmlElement xmlRoot) {
		foreach (XmlElement xNode in xmlRoot) {
			if (xNode.Name.Equals("Switch")) {
				switchDataList.Add (getSwitchData (xNode));
			}
		}
	}

	private void loadGunData(XmlElement xmlRoot) {
		foreach (XmlElement xNode in xmlRoot) {
			if (xNode.Name.Equals("Gun")) {
				gunDataList.Add (getGunData (xNode));
			}
		}
	}



	/// <summary>
	/// Only the first Movement child is used. Null means the object does not move.
	/// </summary>
	private MovementData loadMovementData(XmlElement xmlRoot) {
		foreach(XmlElement xNode in xmlRoot) {
			if(xNode.Name.Equals("Movement")) {
				return getMovementData(xNode);
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps every Path child in document order, giving an empty list when there are none.
	/// </summary>
	private List<MovePath> loadPathData(XmlElement xmlRoot) {
		List<MovePath> list = new List<MovePath> ();
		
		foreach (XmlElement xNode in xmlRoot) {
			if (xNode.Name.Equals("Path")) {
				list.Add (getMovePath(xNode));
			}
		}
		
		return list;
	}

	private TutorialData getTutorial(XmlElement xmlElement) {
		TutorialData tutorialData = new TutorialData ();

		string imgName		= xmlElement.GetAttribute ("img");
		string posStr		= xmlElement.GetAttribute ("pos");
		string[] posList	= posStr.Split (new[]{","}, StringSplitOptions.RemoveEmptyEntries);

		string appear		= xmlElement.GetAttribute ("appear");
		string disappear	= xmlElement.GetAttribute ("disappear");
		string scale		= xmlElement.GetAttribute ("scale");
		string basePos		= xmlElement.GetAttribute ("base_pos");

		if (!imgName.Equals (string.Empty)) {
			tutorialData.imgName = imgName;
		}

		// The position is set only when pos has exactly two parts; otherwise it stays at zero.
		if( posList.Length == 2 ) {
			tutorialData.pos = new Vector2( float.Parse (posList[0], CultureInfo.InvariantCulture), float.Parse(posList[1], CultureInfo.InvariantCulture));
		}

		if (!appear.Equals (string.Empty)) {
			tutorialData.appearDelay = float.Parse (appear, CultureInfo.InvariantCulture);
		}
		if (!disappear.Equals (string.Empty)) {
			tutorialData.disappearDelay = float.Parse (disappear, CultureInfo.InvariantCulture);
		}
		if (!scale.Equals (string.Empty)) {
			tutorialData.scale = float.Parse (scale, CultureInfo.InvariantCulture);
		}
		if (!basePos.Equals (string.Empty)) {
			// "left" in any case gives LEFT. Any other non-empty value gives CENTER.
			tutorialData.basePos = (basePos.ToLower().Equals("left")) ? TutorialData.BasePos.LEFT : TutorialData.BasePos.CENTER;
		}

		tutorialData.movementData = loadMovementData (xmlElement);

		return tutorialData;
	}

	private CellData getCellData(XmlElement xmlElement) {
		CellData cellData = new CellData ();
		
		string character	= xmlElement.GetAttribute("character");
		// seed, init_seed and max_seed must be present integers. For a missing attribute
		// GetAttribute returns an empty string, which int.Parse rejects with a FormatException.
		int seed			= int.Parse(xmlElement.GetAttribute("seed"));
		int initSeed		= int.Parse(xmlElement.GetAttribute ("init_seed"));
		int maxSeed			= int.Parse (xmlElement.GetAttribute ("max_seed"));
		string posStr		= xmlElement.GetAttribute("pos");
		string[] posList	= posStr.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
		string ai			= xmlElement.GetAttribute("ai");
		string aiDelay		= xmlElement.GetAttribute("ai_delay");
		string interval		= xmlElement.GetAttribute ("interval");
		string id			= xmlElement.GetAttribute("id");
		if( !id.Equals(string.Empty) ) {
			cellData.id = int.Parse (id);
		}
		if( !aiDelay.Equals (string.Empty) ) {
			cellData.aiDelay = float.Parse (aiDelay, CultureInfo.InvariantCulture);
		}
		// A missing interval is stored as -1.
		cellData.eventInterval = interval.Equals (string.Empty) ? -1f : float.Parse (interval, CultureInfo.InvariantCulture);
		// An unknown character name leaves the enum at its default value.
		cellData.setCharacter (character);
		cellData.seed = seed;
		// pos must hold two comma-separated numbers.
		cellData.pos.x = float.Parse (posList [0].Trim (), CultureInfo.InvariantCulture);
		cellData.pos.y = float.Parse (posList [1].Trim (), CultureInfo.InvariantCulture);
		cellData.initSeed	= initSeed;
		cellData.maxSeed	= maxSeed;

		cellData.movementData = loadMovementData(xmlElement);
		
		cellData.ai = ai;
		
		return cellData;
	}

	private MovementData getMovementData(XmlElement xmlElement) {
		MovementData movementData = new MovementData ();
		
		// Every Movement element needs an integer id.
		int id = int.Parse(xmlElement.GetAttribute ("id"));
		
		string typeStr = xmlElement.GetAttribute ("type").Trim ();
		string autoPlayStr = xmlElement.GetAttribute ("auto_play").Trim();
		bool isAutoPlay = false;
		if (!autoPlayStr.Equals (string.Empty)) {
			// An auto_play of "0" gives false, and any other non-empty value gives true. A missing
			// auto_play also gives false.
			isAutoPlay 	= autoPlayStr.Equals ("0") ? false : true;
		}
		movementData.id = id;
		movementData.isAutoPlay = isAutoPlay;
		movementData.type = getStringToMoveType(typeStr);
		movementData.pathList = loadPathData (xmlElement);
		
		return movementData;
	}

	/// <summary>
	/// Matching ignores case and surrounding spaces. Any unrecognised or empty type falls back to
	/// LOOP.
	/// </summary>
	private Movement.Type getStringToMoveType(string str) {
		str = str.Trim().ToLower ();
		if (str.Equals ("latch")) {
			return Movement.Type.LATCH;
		}
		else if (str.Equals ("loop")) {
			return Movement.Type.LOOP;
		}
		else if (str.Equals ("break")) {
			return Movement.Type.BREAK;
		}
		
		return Movement.Type.LOOP;
	}

	private MovePath getMovePath(XmlElement node) {
		// The origin, destination and duration attributes are read through the Attributes indexer,
		// so each one must be present.
		string[]origin		= node.Attributes["origin"].Value.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
		string[] destination = node.Attributes["destination"].Value.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
		string duration		= node.Attributes["duration"].Value;
		
		
		Vector2 origVec 	= new Vector2 (float.Parse (origin[0].Trim (), CultureInfo.InvariantCulture), float.Parse (origin[1].Trim (), CultureInfo.InvariantCulture));
		Vector2 destiVec	= new Vector2 (float.Parse (destination[0].Trim (), CultureInfo.InvariantCulture), float.Parse (destination[1].Trim (), CultureInfo.InvariantCulture));
		float time		= float.Parse (duration.Trim (), CultureInfo.InvariantCulture);
		// The angle is always 0 here, and method keeps its default, LINEAR.
		MovePath movePath = new MovePath( origVec, destiVec, time, 0 );
		
		return movePath;
	}
	
	// Load Wall Data
	private WallData getWallData(XmlElement xmlElement) {
		
		WallData wallData	= new WallData();
		
		string posStr		= xmlElement.GetAttribute("pos");
		string[] posList	= posStr.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
		
		string angleStr		= xmlElement.GetAttribute("angle");
		string id			= xmlElement.GetAttribute ("id");
		
		if( !id.Equals (string.Empty) ) {
			wallData.id			= int.Parse (id);
		}
		// The default "1" is replaced by the trimmed type attribute, which is empty when the
		// attribute is absent.
		wallData.wallType		= xmlElement.GetAttribute ("type").Trim();
		wallData.pos.x			= float.Parse (posList[0].Trim (), CultureInfo.InvariantCulture);
		wallData.pos.y			= float.Parse (posList[1].Trim (), CultureInfo.InvariantCulture);
		
		if (!angleStr.Equals(string.Empty)) {
			// Parsed with int.Parse, so the angle must be a whole number.
			wallData.ang.z		= int.Parse (angleStr);
		}		// Rot

		wallData.movementData = loadMovementData (xmlElement);
		
		return wallData;
	}
	
	// Load Switch Data
	private SwitchData getSwitchData(XmlElement xmlElement) {
		
		SwitchData switchData 	= new SwitchData();
		
		string posStr		= xmlElement.GetAttribute("pos");
		string[] posList	= posStr.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
		
		string id			= xmlElement.GetAttribute ("id");
		
		if( !id.Equals (string.Empty) ) {
			switchData.id		= int.Parse (id);
		}
		switchData.switchType	= xmlElement.GetAttribute ("type").Trim();
		switchData.pos.x		= float.Parse (posList[0].Trim (), CultureInfo.InvariantCulture);
		switchData.pos.y		= float.Parse (posList[1].Trim (), CultureInfo.InvariantCulture);

		switchData.movementData = loadMovementData (xmlElement);
		
		return switchData;
	}

	// Load Gun Data //
	private GunData getGunData(XmlElement xmlElement) {

		GunData gunData		= new GunData();
		string posStr		= xmlElement.GetAttribute("pos");
		string[] posList	= posStr.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);

		string angleStr		= xmlElement.GetAttribute("angle");
		string delayStr		= xmlElement.GetAttribute ("delay");
		string countStr		= xmlElement.GetAttribute ("count");
		
		gunData.pos.x		= float.Parse (posList[0].Trim(), CultureInfo.InvariantCulture);
		gunData.pos.y		= float.Parse (posList[1].Trim(), CultureInfo.InvariantCulture);
		if (!angleStr.Equals(string.Empty)) {
			gunData.ang.z	= int.Parse (angleStr);
		}		// Rot
		// delay and count are required. A gun has no id attribute.
		gunData.delay		= float.Parse (delayStr, CultureInfo.InvariantCulture);
		gunData.count		= int.Parse (countStr);
		
		gunData.movementData = loadMovementData (xmlElement);
		
		return gunData;
	}
}

public class TutorialData {
	public enum BasePos {
		CENTER,
		LEFT
	}
	public string imgName = string.Empty;
	public Vector2 pos = Vector2.zero;
	public BasePos basePos = BasePos.CENTER;
	public float appearDelay = 0;

	public float scale = 1f;
	/// <summary>
	/// -1 is the default when the XML has no disappear attribute.
	/// </summary>
	public float disappearDelay = -1f;
	public MovementData movementData;
}

public class CellData {

	public CellBase.Character 	character;
	public int 					id;
	public MovementData			movementData;
	public int					seed = 1;
	public int 					initSeed = 20;
	public int					maxSeed = 99;
	public Vector2				pos = Vector2.zero;
	public  string				ai = string.Empty;
	public float				aiDelay = -1f;
	public float				eventInterval = -1f;


	/// <summary>
	/// Comparison ignores case. An unmatched name leaves character unchanged.
	/// </summary>
	public void setCharacter(string characterStr) {
		if (characterStr.ToLower().Equals ("chlory")) {
			character = CellBase.Character.CHLORY;
		} else if (characterStr.ToLower().Equals ("astral")) {
			character = CellBase.Character.ASTRAL;
		} else if (characterStr.ToLower().Equals ("fatty")) {
			character = CellBase.Character.FATTY;
		} else if (characterStr.ToLower().Equals ("nuclia")) {
			character = CellBase.Character.NUCLIA;
		} else if (characterStr.ToLower().Equals ("peepee")) {
			character = CellBase.Character.PEEPEE;
		} else if (characterStr.ToLower().Equals ("raddy")) {
			character = CellBase.Character.RADDY;
		} else if (characterStr.ToLower().Equals ("neutrality")) {
			character = CellBase.Character.NEUTRALITY;
		}
	}
}

public class WallData {

	public int					id;
	public MovementData			movementData;
	public string				wallType = "1";
	public Vector2				pos = Vector2.zero;
	public Vector3				ang = Vector3.zero;

}

public class SwitchData {

	public int					id;
	public MovementData			movementData;
	
	public string				switchType = string.Empty;		// GIMMICK_WALL_TYPE
	public Vector2				pos = Vector2.zero;
}

public class MovementData {
	
	public int					id;
	public bool					isAutoPlay;
	public Movement.Type  		type = Movement.Type.LOOP;			// path를 이동 중, switch up state로 변환 시 out move와 down move중 어떤 것이 연결될 지 결정
	public List<MovePath>		pathList = new List<MovePath>();					// switch up일 때, 한 path씩 move
}

public class GunData {

	public Vector2		pos;
	public Vector3		ang;
	public float		delay;
	public int			count;
	
	public MovementData	movementData;
}

public abstract class LinkHole : PausibleBehaviour {
	new private Collider collider;
	
	protected abstract void OnLinked(GameObject obj);
	protected abstract void OnUnlinked(GameObject obj);
	protected abstract void OnInjectSeed(object[] aParam);

	/*-----------------------------------------------------------------------------------------
		Public Member Functions
	-----------------------------------------------------------------------------------------*/
	public void Awake () {
		// Caches the collider of the child found by Utils.getChildObj under the name LinkHole.
		// GetLinkPoint measures against this collider.
		collider = Utils.getChildObj(gameObject, "LinkHole").GetComponent<Collider>();
	}
	
	public void Start () {
		// Each instance registers itself with the GameBoard-tagged object when it starts.
		GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>().RegistLinkable(this);
	}
	
	protected override void PausibleUpdate() {}
		
	/// <summary>
	/// For any collider other than a capsule, the point is the collider's centre. For a capsule,
	/// the code asks Line2 for the position at (distance to centre minus radius) along the line's
	/// angle from origin, which places the point one radius short of the centre on the origin's
	/// side. The z value is taken from the centre.
	/// </summary>
	public Vector3 GetLinkPoint(Vector3 origin) {
		Vector3 center = collider.bounds.center;
		Vector3 ret = center;
		
		if(collider is CapsuleCollider) {
			CapsuleCollider colliderTemp = (CapsuleCollider)collider;
			Line2 line = new Line2(origin, center);
			Vector2 pos = line.PositionWithAngle(line.Distance() - colliderTemp.radius, line.Angle());
			ret = Utils.vector2to3(pos, ret.z);
		}
		
		return ret;
	}
	
	public Bounds GetBounds() {
		// Reads the Collider on this object itself, not the cached child collider.
		return gameObject.GetComponent<Collider>().bounds;
	}
}





public class MovePath {

	public enum Method {
		LINEAR,
		CIRCLE
	}
	
	public Method			method;
	public Vector2			origin		= Vector2.zero;
	public Vector2			destination	= Vector2.zero;
	public float			angle;			// 출발지점에서 회전해야 하는 각도(-360~360)
	public float			duration;		// 지속시간으로 운동

	public MovePath(Vector2 origin, Vector2 destination, float duration, float angle) {
		this.origin			= origin;
		this.destination	= destination;
		this.duration		= duration;
		this.angle			= angle;
	}

	/// <summary>
	/// Returns the velocity per unit of duration. Example: origin (0,0), destination (4,2) and
	/// duration 2 give (2,1). A duration of zero or less gives zero movement.
	/// </summary>
	public Vector2 GetDeltaMove() {
		Vector2 deltaMove = destination - origin;
		deltaMove = (duration > 0) ? deltaMove / duration : Vector2.zero;
		return deltaMove;
	}
	
	public float GetDeltaAngle () {
		return angle / duration;
	}
	
	/// <summary>
	/// Time is clamped to duration. With the example above, time 1 gives (2,1) and time 5 gives
	/// (4,2). In reverse the path starts at the destination, so time 0.5 gives (3,1.5).
	/// </summary>
	public Vector2 GetPosition(float time, bool isReverse) {
		if (!isReverse) {
			return origin + GetDeltaMove() * Mathf.Min(time, duration);
		}
		else {
			return destination + -GetDeltaMove () * Mathf.Min(time, duration);
		}
	}
}
