/*
 * Builds a level scene from the LevelData in the top WindowData of the WindowManager. Awake reads
 * that data, tells the persistent background and the audio which chapter to use, sends the title
 * key, fits the camera to the screen ratio, then instantiates cells, walls, switches, tutorials
 * and guns. Each placed object is parented to board at a local position with z of 0 and configured
 * from its data; optional MovementData is copied onto the object's Movement component.
 */
using UnityEngine;

public class MapLoader : MonoBehaviour
{
	private LevelData levelData;
	
	public GameObject background;
	public GameObject board;
	public GameObject titleObj;
	public GameObject chloryPrefab;
	public GameObject astralPrefab;
	public GameObject fattyPrefab;
	public GameObject nucliaPrefab;
	public GameObject peepeePrefab;
	public GameObject raddyPrefab;
	public GameObject neutralityPrefab;
	
	public GameObject wallPrefab;
	public GameObject switchPrefab;
	public GameObject tutorialPrefab;
	public GameObject gunPrefab;
	
	public int chapterIndex;
	public int levelIndex;
	
	void Awake(){
		WindowManager windowManager = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
		
		// The top window data must hold a LevelData under "LevelData"; a value of another type
		// makes the cast throw.
		WindowData windowData = windowManager.Peek();
		levelData = (LevelData)windowData.GetValue("LevelData");
		
		chapterIndex = levelData.chapterIndex;
		levelIndex = levelData.levelIndex;
		
		// The background receives levelType as its chapter number, while the music key uses
		// chapterIndex, e.g. "ch_2".
		GameObject.FindGameObjectWithTag("Background").SendMessage("ChangeChapter", levelData.levelType);
		AudioManager.instance.PlayBGM("ch_"+levelData.chapterIndex);
		titleObj.BroadcastMessage("SetKey", levelData.title);
		
		ResizeView(levelData.viewSize);
		locateCells();
		locateWalls();
		locateSwitchs();
		locateTutorials();
		locateGuns();
	}
	
	/// <summary>
	/// viewSize is a comma-separated list of "min~max:size" entries. With "1.3~1.5:5,1.5~1.8:6" on
	/// a 1136 x 640 screen (ratio 1.775) the second entry matches and the orthographic size becomes
	/// 6. Ranges are half-open, the first match wins, and with no match the camera is left
	/// unchanged.
	/// </summary>
	private void ResizeView(string viewStr){
		string[] arr = viewStr.ToLower().Split(new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
		float screenRatio = (float)Screen.width / (float)Screen.height;
		
		foreach(string str in arr){
			string[] valStr = str.Split(new string[]{"~",":"}, System.StringSplitOptions.RemoveEmptyEntries);
			// InvariantCulture keeps "1.5" parsing as one and a half under locales that use a
			// comma as the decimal separator.
			float ratioMin = float.Parse(valStr[0], System.Globalization.CultureInfo.InvariantCulture);
			
			if(ratioMin <= screenRatio && screenRatio < float.Parse(valStr[1], System.Globalization.CultureInfo.InvariantCulture)){
				Camera.main.orthographicSize = float.Parse(valStr[2], System.Globalization.CultureInfo.InvariantCulture);
				break;
			}
		}
		
	}
	
	private void locateCells(){
		foreach(CellData cellData in levelData.cellDataList){
			locateCell(cellData);
		}
	}
	
	private void locateWalls(){
		foreach(WallData wallData in levelData.wallDataList){
			locateWall(wallData);
		}
	}
	
	private void locateSwitchs(){
		foreach(SwitchData switchData in levelData.switchDataList){
			locateSwitch(switchData);
		}
	}
	
	private void locateGuns(){
		foreach(GunData gunData in levelData.gunDataList){
			locateGun(gunData);
		}
	}
	
	private void locateTutorials(){
		foreach(TutorialData data in levelData.tutorialDataList){
			locateTutorial(data);
		}
	}
	
	private void locateTutorial(TutorialData tutorialData){
		if(tutorialData != null){
			GameObject tutorialObj = (GameObject)Instantiate(tutorialPrefab);
			
			GUITexture texture = tutorialObj.GetComponent<GUITexture>();
			GUITextureToObject position = tutorialObj.GetComponent<GUITextureToObject>();
			
			Tutorial tutorial = tutorialObj.GetComponent<Tutorial>();
			// The tutorial is paused as soon as it exists, before its image, placement and delays
			// are filled in.
			tutorial.Pause(true);
			
			
			Texture img = (Texture)Resources.Load(TutorialImgToPath(tutorialData.imgName), typeof(Texture));
			texture.texture = img;
			position.position.x = tutorialData.pos.x;
			position.position.y = tutorialData.pos.y;
			position.scale = tutorialData.scale;
			// Any base position other than LEFT maps to CENTER.
			position.basePosition = tutorialData.basePos==(TutorialData.BasePos.LEFT)? 
									GUITextureToObject.BasePosition.LEFT : 
									GUITextureToObject.BasePosition.CENTER;
		
			tutorial.appearTimeRate = tutorialData.appearDelay;
			tutorial.disappearTimeRate = tutorialData.disappearDelay;
			
			loacateMovement(tutorialObj, tutorialData.movementData);
			
			// Invalidate is sent last, after texture, position, scale and movement are all
			// assigned.
			tutorialObj.SendMessage("Invalidate");
		}
	}
	
	private string TutorialImgToPath(string fileName){
		return "Image/Tutorial/"+fileName;
	}
	
	/// <summary>
	/// Null movement data leaves the Movement component as the prefab set it; non-null data needs
	/// the object to carry a Movement component.
	/// </summary>
	private void loacateMovement(GameObject obj, MovementData movementData){
		if(movementData != null){
			Movement objMovement = obj.GetComponent<Movement>();
			
			objMovement.id = movementData.id;
			objMovement.paths = movementData.pathList;
			objMovement.type = movementData.type;
			objMovement.onStartMove = movementData.isAutoPlay;
		}
	}
	
	private void locateSwitch(SwitchData switchData){
		if(switchPrefab != null){
			GameObject switchObj = (GameObject)Instantiate(switchPrefab, Vector3.zero, Quaternion.identity);
			switchObj.transform.parent = board.transform;
			Vector3 tempVec = switchObj.transform.localPosition;
			switchObj.transform.localPosition = new Vector3(switchData.pos.x, switchData.pos.y, 0f);
			
			GameObject spriteObj = Utils.getChildObj(switchObj, "Sprite");
			tk2dSprite sprite = spriteObj.GetComponent<tk2dSprite>();
			// The sprite is chosen by name, e.g. switchType 1 selects "sw_1" from the sprite
			// collection.
			sprite.spriteId = sprite.GetSpriteIdByName("sw_" + switchData.switchType);
		
			SwitchButton sb = switchObj.GetComponent<SwitchButton>();
			sb.id = switchData.id;
			
			loacateMovement(switchObj, switchData.movementData);
		}
	}
	
	private void locateCell(CellData cellData){
		GameObject prefab = null;
		
		// A character with no branch here, or whose prefab field is unset, produces no object.
		if(cellData.character == CellBase.Character.CHLORY){
			prefab = chloryPrefab;
		}else if(cellData.character == CellBase.Character.ASTRAL){
			prefab = astralPrefab;
		}else if(cellData.character == CellBase.Character.NUCLIA){
			prefab = nucliaPrefab;
		}else if(cellData.character == CellBase.Character.RADDY){
			prefab = raddyPrefab;
		}else if(cellData.character == CellBase.Character.FATTY){
			prefab = fattyPrefab;
		}else if(cellData.character == CellBase.Character.PEEPEE){
			prefab = peepeePrefab;
		}else if(cellData.character == CellBase.Character.NEUTRALITY){
			prefab = neutralityPrefab;
		}
		
		if(prefab != null){
			// Seeds, event interval, AI and movement are all written before CellBase.Initialize
			// runs at the end, so Initialize sees the level's values rather than the prefab's.
			GameObject bodyObj = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
			bodyObj.transform.parent = board.transform;
			Vector3 tempVec = bodyObj.transform.localPosition;
			bodyObj.transform.localPosition = new Vector3(cellData.pos.x, cellData.pos.y, 0f);
			
			//cell 정보 입력
			bodyObj.GetComponent<CellBase>().cellInformation.initSeed = cellData.initSeed;
			bodyObj.GetComponent<CellBase>().cellInformation.maxSeed = cellData.maxSeed;
			bodyObj.GetComponent<CellBase>().cellInformation.eventInterval = cellData.eventInterval;
			bodyObj.GetComponent<CellBase>().seed = cellData.seed;
			//AI defined
			locateAI(bodyObj, cellData.ai, cellData.aiDelay);
			//Movement defined
			loacateMovement(bodyObj, cellData.movementData);
			
			//After Assigning
			bodyObj.GetComponent<CellBase>().Initialize();
		}
	}
	
	/// <summary>
	/// A cell without a CellAI component ignores the AI name; an unknown name assigns a null AI.
	/// </summary>
	public void locateAI(GameObject cellObj, string ai, float delay){
		CellAI cellAI = cellObj.GetComponent<CellAI>();
		if(cellAI != null){
			cellAI.ai = AIStringToInstance(ai);
			cellAI.timeRate = delay;
		}
	}
	
	/// <summary>
	/// Maps an AI name to a new instance; names match exactly and case-sensitively, anything else
	/// returns null, and ai must not be null.
	/// </summary>
	public IAIBase AIStringToInstance(string ai){
		IAIBase aiInstance = null; 
		if(ai.Equals("peepee_01")){
			aiInstance = new AI_Peepee_01();
		}else if(ai.Equals("raddy_01")){
			aiInstance = new AI_Raddy_01();
		}else if(ai.Equals("raddy_02")){
			aiInstance = new AI_Raddy_02();
		}else if(ai.Equals("fatty_01")){
			aiInstance = new AI_Fatty_01();
		}else if(ai.Equals("peepee_s")){
			aiInstance = new AI_Peepee_s();
		}else if(ai.Equals("nuclia_01")){
			aiInstance = new AI_Nuclia_01();
		}else if(ai.Equals("peepee_02")){
			aiInstance = new AI_Peepee_02();
		}
		
		return aiInstance;
	}
	
	private void locateWall(WallData wallData){
		if(wallPrefab != null){
			GameObject wallObj = (GameObject)Instantiate(wallPrefab, Vector3.zero, Quaternion.identity);
			wallObj.transform.parent = board.transform;
			Vector3 tempVec = wallObj.transform.localPosition;
			wallObj.transform.localPosition = new Vector3(wallData.pos.x, wallData.pos.y, 0f);
			// ang is applied as Euler angles in degrees.
			wallObj.transform.localRotation = Quaternion.Euler(wallData.ang);
			
			GameObject spriteObj = Utils.getChildObj(wallObj, "Wall");
			tk2dSprite sprite = spriteObj.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("wall_" + wallData.wallType);
			
			loacateMovement(wallObj, wallData.movementData);
		}
	}
	
	private void locateGun(GunData gunData){
		if(gunPrefab != null){
			GameObject gunObj = (GameObject)Instantiate(gunPrefab, Vector3.zero, Quaternion.identity);
			gunObj.transform.parent = board.transform;
			gunObj.transform.localPosition = new Vector3(gunData.pos.x, gunData.pos.y, 0f);
			gunObj.transform.localRotation = Quaternion.Euler(gunData.ang);
			
			Gun gun = gunObj.GetComponent<Gun>();
			gun.delay = gunData.delay;
			gun.count = gunData.count;
			// The same angle drives both the gun's rotation and Gun.ang.
			gun.ang = gunData.ang;
			
			loacateMovement(gunObj, gunData.movementData);
		}
	}
	
}
