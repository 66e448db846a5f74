/*
 * Abstract base for a board cell that holds a seed count, derives a level from it, and notifies
 * listener objects when either value changes. Setting seed clamps it to the cell maximum,
 * broadcasts OnSeedChange to seedObjs, and recomputes level; a changed level broadcasts
 * OnLevelChange and calls the subclass Initialize. Pointer input arrives through the jyOnMouse
 * methods, which track a drag line and forward to abstract handlers. When linked, the cell starts
 * a nudge effect that PausibleUpdate moves outward along the link angle and then back. Invalidate
 * only sets a flag, so the subclass redraw runs on the next update.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CellBase : LinkHole, IPool
{

	public enum Tribe
	{
		CHLORY,	
		ASTRAL,
		FATTY,
		NUCLIA,
		PEEPEE,
		RADDY,
		NEUTRALITY,
		ALL,
		NONE,
	}
	
	public enum Character
	{
		CHLORY,
		ASTRAL,
		FATTY,
		NUCLIA,
		PEEPEE,
		RADDY,
		NEUTRALITY,
		NONE
	}

	/// <summary>
	/// Records who holds the cell and with how much power; it starts as neutral with zero power.
	/// </summary>
	public class Occupy
	{	
		public Tribe tribe;
		public Character character;
		public int power;
		
		public Occupy(Tribe tribe, Character character, int power)
		{	
			this.tribe = tribe;
			this.character = character;
			this.power = power;
		}
	}
	
	public GameBoard gameBoard;
	public Vector3 centerPos;
	public float touchRadius = 0.5f;
	protected LinkHole linkHole;
	
	[SerializeField]
	public int _seed;
	/// <summary>
	/// The setter clamps only from above, so 150 with maxSeed 99 stores 99, while negative values
	/// pass through unchanged. cellInformation is read without a null check, so it must be set
	/// before writing. The level is then recomputed from getTotalSeed rather than from this value.
	/// </summary>
	public int seed {
		get { return _seed;}
		set {
			_seed = Mathf.Min(value, cellInformation.maxSeed);
			invalidateSeedObjs();
			
			level = getLevelFromSeed();
		}
	}
	
	[SerializeField]
	private int _level = -1;
	/// <summary>
	/// Accepts only 1 to 3, and only a different value. Re-setting the same level skips Initialize
	/// and the level listeners, and the -1 from getLevelFromSeed is ignored.
	/// </summary>
	public int level {
		get { return _level;}
		set {
			if(_level != value && value >= 1 && value <= 3)
			{
				_level = value;
				invalidateLevelObjs();
				Initialize();
			}
		}
	}
	
	/// <summary>
	/// Set by Invalidate and cleared in PausibleUpdate, so several Invalidate calls in one frame
	/// lead to a single invalidate call.
	/// </summary>
	private bool updateFlag = false;
	
	// Mouse drag flag
	private bool mouseDownFlag = false;
	/// <summary>
	/// pos1 is pinned to the cell centre on press, and pos2 follows the drag.
	/// </summary>
	protected Line2 mouseDragLine = Line2.zero;
	
	[SerializeField]
	private Character _character = Character.CHLORY;
	/// <summary>
	/// Also reloads characterInformation from the board's data bank, so gameBoard must already be
	/// found by Awake.
	/// </summary>
	public Character character {
		set {
			_character = value;
			characterInformation = gameBoard.dataBank.GetCharacterInformation(_character);
		}
		get {
			return _character;
		}
	}
	
	// state
	public Occupy occupy = new Occupy(Tribe.NEUTRALITY, Character.NEUTRALITY, 0);		// point system
	public Tribe tribe;
	
	// tribe information
	public CellBasedInformation cellInformation;
	public CharacterBasedInformation characterInformation;
	
	/// <summary>
	/// These objects receive the OnSeedChange and OnLevelChange messages; objects without a
	/// matching method are skipped.
	/// </summary>
	[SerializeField]
	private List<GameObject> seedObjs = new List<GameObject>();
	[SerializeField]
	private List<GameObject> levelObjs = new List<GameObject>();
	
	/// <summary>
	/// The board is found by its GameBoard tag, and the call fails with a null reference if no such
	/// object exists. characterInformation is loaded here because the level computed in Start needs
	/// it.
	/// </summary>
	public void Awake()
	{
		base.Awake();
		gameBoard = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
		centerPos = transform.position;
		linkHole = gameObject.GetComponent<LinkHole>();
		
		characterInformation = gameBoard.dataBank.GetCharacterInformation(_character);
	}
	
	public void Start()
	{
		base.Start();
		// Writes _level directly, bypassing the property, so Initialize does not run here and a -1
		// level is kept when character data is missing. Both listener lists are then told the
		// starting values once.
		_level = getLevelFromSeed();
		
		invalidateSeedObjs();
		invalidateLevelObjs();
	}
	
	/// <summary>
	/// Child objects moved by the link effect. linkEffectMag scales each object's share of the
	/// movement and needs at least as many entries as linkEffectObjs.
	/// </summary>
	public GameObject[] linkEffectObjs;
	public float[] linkEffectMag;
	/// <summary>
	/// Total offset at which the forward phase turns back.
	/// </summary>
	public float linkEffectDist;
	Vector3 linkEffectMovePos = Vector3.zero;
	Vector3 linkEffectDiffPos = Vector3.zero;
	public float velocity = 0.1f;

	public enum LinkEffectState
	{
		NONE,
		FORWARD,
		BACKWARD
	
	}
	LinkEffectState linkEffectState = LinkEffectState.NONE;
	public AudioClip soundLink;
	void SoundApeear()
	{
		if(soundApeear != null)
		{
			AudioManager.instance.PlayEffect(soundApeear);
		}
	}
	
	public AudioClip soundApeear;
	
	/// <summary>
	/// Minimum time between effect steps; each step moves by the whole accumulated time.
	/// </summary>
	public float linkEffectTimeRate;
	float linkEffectTimeSum = 0;
	
	public Vector3 GetCenterPoint()
	{	
		return transform.position;
	}
	
	public Vector3 GetLinkPoint(Vector3 pos)
	{
		return linkHole.GetLinkPoint(pos);
	}
	
	// Update is called once per frame
	protected override void PausibleUpdate () 
	{
		if(updateFlag)
		{
			invalidate();
			updateFlag = false;	
		}


	// Steps only when accumulated time reaches the rate. For example, with a rate of 0.05 and 0.02
	// s frames, every third frame steps with a deltaTime of 0.06.
	linkEffectTimeSum += Time.deltaTime;
	if(linkEffectTimeSum>= linkEffectTimeRate)
	{
		// change
			float deltaTime = linkEffectTimeSum;
			
		linkEffectTimeSum = 0;
			
			
			
			bool isEnd = false;
			if(linkEffectState!= LinkEffectState.NONE)
			{		
				// The step is the velocity vector times elapsed time. On the way back it is cut to
				// a tenth, so the return takes ten times as long.
				Vector3 moveDir = (linkEffectMovePos)*deltaTime;
				
				
				if(linkEffectState == LinkEffectState.BACKWARD)
				{
					moveDir *=0.1f;
				}
				
				for(int i =0; i<linkEffectObjs.Length; i++)
				{
					linkEffectObjs[i].transform.localPosition += moveDir*linkEffectMag[i];	
				}
				
				
				// The backward phase ends once a single step is at least as long as the offset
				// still remaining.
				if(linkEffectState == LinkEffectState.BACKWARD && Vector3.Distance(Vector3.zero, moveDir) >= 
					Vector3.Distance(Vector3.zero, linkEffectDiffPos))
				{
					linkEffectDiffPos +=moveDir;
					
					isEnd = true;
				}
				else
				{
					linkEffectDiffPos +=moveDir;	
				}
				
				
				// The forward phase ends when the total offset reaches linkEffectDist. For
				// example, a velocity of 0.1 with 0.05 s steps moves 0.005 each step, so a
				// distance of 0.02 takes about four steps.
				if(linkEffectState == LinkEffectState.FORWARD && Vector3.Distance(Vector3.zero, linkEffectDiffPos) 
					>= linkEffectDist)
				{
					isEnd = true;
				}
				
				
				
				if(isEnd && linkEffectState == LinkEffectState.FORWARD)
				{
					// Flipping the direction makes the following steps retrace the offset.
					linkEffectMovePos*=-1f;
					linkEffectState = LinkEffectState.BACKWARD;
				}
				else if( isEnd && linkEffectState == LinkEffectState.BACKWARD)
				{
					linkEffectState = LinkEffectState.NONE;
					
					// Subtracts the leftover offset, scaled per object, so every object returns
					// exactly to its rest position even if the last step overshot.
					for(int i =0; i<linkEffectObjs.Length; i++)
					{
						linkEffectObjs[i].transform.localPosition -= linkEffectDiffPos*linkEffectMag[i];	
					}
					
					linkEffectDiffPos = Vector3.zero;
				}
				
			}
		}
	}
	
	/// <summary>
	/// The drag line starts with zero length at the cell centre, not at the pointer.
	/// </summary>
	public void jyOnMouseDown(Vector3 pos)
	{
		mouseDownFlag = true;
		mouseDragLine.pos1 = mouseDragLine.pos2 = Utils.vector3to2(transform.position);
		mouseDown(pos);
	}
	
	public void jyOnMouseUp(Vector3 pos)
	{
		mouseDownFlag = false;
		mouseUp(pos);
	}
	
	public void jyOnMouseDrag(Vector3 pos)
	{
		// Only the end moves, so the line always runs from the cell centre to the pointer.
		mouseDragLine.pos2 = pos;
		mouseMove(pos);
	}
	
	public void jyOnMouseOver(Vector3 pos)
	{
		// This SendMessage requires a receiver, so Unity logs an error if the object has no
		// OnSelect or OnUnselect handler.
		gameObject.SendMessage("OnSelect");	
	}
	
	public void jyOnMouseExit(Vector3 pos)
	{
		gameObject.SendMessage("OnUnselect");	
	}
	
	public void Invalidate()
	{
		updateFlag = true;
	}
	
	protected abstract void invalidate();
	
	protected abstract bool isOccupied();
	
	protected abstract void occupied(Tribe tribe, Character character, int marginPower, IAIBase newAI, float eventInterval);
	
	public void UnlinkedTetacler(Character character)
	{
	}
	
	protected abstract void mouseDown(Vector3 mousePos);
	
	protected abstract void mouseMove(Vector3 mousePos);
	
	protected abstract void mouseUp(Vector3 mousePos);
	
	public abstract int GetSeed();
	public abstract void AddSeed(int plusSeed, Tribe tribe, Character character, IAIBase newAI, float eventInterval);
	
	public abstract int getTotalSeed();
	
	protected abstract void AddOccupyPower(Tribe tribe, Character character, int power);
	
	/// <summary>
	/// Looks the board up by tag on every call instead of returning the cached gameBoard field.
	/// </summary>
	public GameBoard GetGameBoard()
	{
		return GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();	
	}
	
	private void invalidateLevelObjs()
	{
		foreach(GameObject obj in levelObjs)
		{
			obj.SendMessage("OnLevelChange", _level, SendMessageOptions.DontRequireReceiver);	
		}	
	}
	private void invalidateSeedObjs()
	{
		foreach(GameObject obj in seedObjs)
		{
			obj.SendMessage("OnSeedChange", _seed, SendMessageOptions.DontRequireReceiver);	
		}	
	}
	
	/// <summary>
	/// The level comes from the subclass total seed; -1 means no character data has been loaded
	/// yet.
	/// </summary>
	private int getLevelFromSeed()
	{
		if(characterInformation != null)
			return characterInformation.getLevel(getTotalSeed());
		else
			return -1;
	}
	
	
	/// <summary>
	/// Any offset left by a running effect is undone first, so a new link restarts from the rest
	/// position. The direction comes from the angle, in degrees, of the linking object's left
	/// tentacle line. For example, 90 degrees with a velocity of 0.1 gives a move vector of about
	/// (0, 0.1).
	/// </summary>
	protected override void OnLinked(GameObject obj)
	{
		Vector3 originalPos = transform.parent.position;
		
		
		
		if(linkEffectDiffPos != Vector3.zero)
		{
			for(int i =0; i<linkEffectObjs.Length; i++)
			{
				linkEffectObjs[i].transform.localPosition -= linkEffectDiffPos * linkEffectMag[i];
			}
		}
		linkEffectDiffPos = Vector3.zero;
		
		float angle = obj.GetComponent<Tentacler>().tentaclers[Tentacler.LEFT].line.Angle();
		linkEffectDiffPos =Vector3.zero;
		linkEffectMovePos = Vector3.zero;
		linkEffectMovePos.x = velocity*Mathf.Cos(angle/180f*Mathf.PI);
		linkEffectMovePos.y = velocity*Mathf.Sin(angle/180f*Mathf.PI);
		
		linkEffectState = LinkEffectState.FORWARD;
		
		AudioManager.instance.PlayEffect(soundLink);
	}
	
	public void OnPoolActive()
	{
	}
	
	public void OnPoolDeactive()
	{
	}
	
	public abstract void Initialize();
}
