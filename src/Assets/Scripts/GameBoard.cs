/*
 * Acts as the board-wide registry and rule keeper. It holds the lists of linkable cells, walls,
 * moving objects and tentacler targets that other objects register into, and answers queries over
 * them: hit tests, enemy and reachable cells, and seed totals. A mouse press and release form a
 * drag line that cuts tentaclers of the controllable tribe. ChangeToActiveCell replaces a captured
 * cell with a new active cell and moves its tentaclers, AI, movement and targets over. It then
 * checks win and lose once per game. The board also draws and hides a single guide-line sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBoard : PausibleBehaviour {

	public bool isDrawGuide;					// 가이드를 그리고 있는 중인가?
	/// <summary>
	/// Set only by jyOnMouseDown, so a release without a preceding press is ignored.
	/// </summary>
	bool isMouseDown;
	
	GameObject gameManager;
	PoolManager pool;
	
	public tk2dSprite guideSpritePrefab;
	public float guideAxisZ;
	float guideSpriteWidth;
	tk2dSprite guideSprite;
	
	public CellBase.Tribe ControllableTribe;
	public List<LinkHole> linkableList = new List<LinkHole>();
	public List<GameObject> wallList = new List<GameObject>();
	public List<Movement> moveList = new List<Movement>();			// 移動物のリスト。
	public List<TentaclerTarget> targets = new List<TentaclerTarget>();

	Line2 mouseDragLine = Line2.zero;
	public DataBank dataBank = new DataBank();
	
	/// <summary>
	/// Cleared once a success or fail message has been sent, so neither is sent again.
	/// </summary>
	bool isPlaying = true;
	
	void Awake(){
		pool = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>();
	}
	
	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		guideSprite = (tk2dSprite)Instantiate(guideSpritePrefab);
		guideSprite.transform.parent = transform;
		guideSprite.transform.localPosition = new Vector3(0, 0, guideAxisZ);
		// Width of the unscaled sprite, which DrawGuideLine uses to stretch the sprite to a line's
		// length.
		guideSpriteWidth = guideSpritePrefab.GetBounds().size.x;
		guideSprite.renderer.enabled = false;
	}
	
	protected override void PausibleUpdate () {
		
	}
	
	void jyOnMouseDown(Vector3 pos){
		isMouseDown = true;
		mouseDragLine.pos1 = pos;
	}
	
	void jyOnMouseUp(Vector3 pos){
		if(isMouseDown){
			isMouseDown = false;
			mouseDragLine.pos2 = pos;
			cutTentaclers();
		}
	}
	
	public void DrawGuideLine(Line2 line){
		// Zero-length lines are ignored, so the sprite keeps its previous position and visibility.
		if(line.Distance() > 0){
			guideSprite.transform.localPosition = Utils.vector2to3(line.pos1, guideAxisZ);
			// Stretches along x so the sprite spans the line. With a width of 2 and a distance of
			// 6 the x scale is 3; the sprite is anchored at pos1 and rotated by the line's angle.
			guideSprite.transform.localScale = new Vector3(line.Distance()/guideSpriteWidth, 1, 1);
			guideSprite.transform.rotation = Quaternion.Euler(0, 0, line.Angle());
			if(!guideSprite.renderer.enabled){
				guideSprite.renderer.enabled = true;
			}
		}
	}
	
	public void RemoveGuideLine(){
		guideSprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// Replaces preCell with a new instance of the character's prefab at the same parent and local
	/// position. Nothing happens if the character has no data bank entry or preCell has no cell
	/// information.
	/// </summary>
	public void ChangeToActiveCell(CellBase preCell, CellBase.Tribe tribe, CellBase.Character character, int plusSeed, IAIBase newAI, float eventInterval){
		
		Transform transform = preCell.transform;
		CellBasedInformation cellInformation = preCell.cellInformation;
		CharacterBasedInformation charInfo = dataBank.GetCharacterInformation(character);
		
		if(charInfo != null && cellInformation != null){
			GameObject newCharObject = (GameObject)Instantiate(charInfo.characterSpritePrefab);
			LinkHole newLinkHole = newCharObject.GetComponent<LinkHole>();
			ActiveCell newActiveCell = newCharObject.GetComponent<ActiveCell>();
			
			newActiveCell.transform.parent = transform.parent;
			newActiveCell.transform.localPosition = transform.localPosition;
			
			// set childObject properties
			newActiveCell.tribe = tribe;
			newActiveCell.character = character;
			newActiveCell.cellInformation = cellInformation;
			newActiveCell.cellInformation.eventInterval = eventInterval;
			
			// caculate seed
			if(preCell.tribe == CellBase.Tribe.NEUTRALITY){
				newActiveCell.seed = cellInformation.initSeed + plusSeed;	
			}else{
				newActiveCell.seed = 10 + plusSeed;
			}
			
			// cut tentaclers
			if(preCell is ActiveCell){
				// The old cell's tentaclers are returned and handed to the new cell, and its guide
				// line is hidden if it was drawing one, all before the old object is destroyed.
				ActiveCell activeCell = (ActiveCell)preCell;
				activeCell.ReturnAllTentaclers();
				activeCell.ChangeTentaclersParent(newActiveCell);
				if(activeCell.onDrawGuide){
					RemoveGuideLine();
				}
			}
			
			// copy ai
			CellAI newAIObject = newCharObject.GetComponent<CellAI>();
			newAIObject.ai = newAI;
			
			LevelData levelData = gameManager.GetComponent<GameManager>().levelData;
			MapLoader mapLoader = gameManager.GetComponent<MapLoader>();
			
			// The AI delay is drawn from the level's default range, with x as the minimum and y as
			// the maximum.
			newAIObject.timeRate = Random.Range(levelData.defaultAIDelay.x, levelData.defaultAIDelay.y);
			
			// copy movement
			Movement movement = preCell.gameObject.GetComponent<Movement>();
			Movement newMovement = newCharObject.GetComponent<Movement>();
			newMovement.Copy(movement);
			
			// regist, set
			UnregistMoveObj(movement);
			RegistMoveObj(newMovement);
			
			// Targets pointing at the old cell are redirected before it leaves linkableList and is
			// destroyed.
			ChangeTarget(preCell, newActiveCell);
			linkableList.Remove(preCell);
			Destroy(preCell.gameObject);
			
			newActiveCell.Initialize();
			
			// Success is checked first, and isPlaying ensures only the first result is reported.
			if(isSuccess() && isPlaying){
				isPlaying = false;
				gameManager.SendMessage("ShowSuccess");
			}else if(isFailed() && isPlaying){
				isPlaying = false;
				gameManager.SendMessage("ShowFail");
			}
		}
	}
	
	/// <summary>
	/// Lost when no cell in linkableList belongs to the controllable tribe; an empty list also
	/// counts as lost.
	/// </summary>
	bool isFailed(){
		foreach(LinkHole linkHole in linkableList){
			if(linkHole is CellBase){
				CellBase cell = (CellBase)linkHole;
				if(cell.tribe == ControllableTribe){
					return false;	
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Won when every cell is neutral or of the controllable tribe. An empty list also counts as
	/// won, and because this check runs first, an empty board reports success.
	/// </summary>
	bool isSuccess(){
		foreach(LinkHole linkHole in linkableList){
			if(linkHole is CellBase){
				CellBase cell = (CellBase)linkHole;
				if(cell.tribe != CellBase.Tribe.NEUTRALITY && cell.tribe != ControllableTribe){
					return false;	
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Matches by game object, so any component of the old cell counts. Each source cell is also
	/// told to retarget its own tentacler.
	/// </summary>
	private void ChangeTarget(LinkHole preLinkHole, LinkHole postLinkHole){
		foreach(TentaclerTarget target in targets){
			if(target.toLinkHole.gameObject == preLinkHole.gameObject){
				target.toLinkHole = postLinkHole;
				target.fromCell.ChangeTarget(preLinkHole, postLinkHole);
			}
		}
	}

	/// <summary>
	/// Uses the line recorded between the last press and release. With ControllableTribe set to
	/// ALL, every active cell is cut.
	/// </summary>
	public void cutTentaclers(){
		foreach(LinkHole linkHole in linkableList){
			if(linkHole is ActiveCell){
				if(((ActiveCell)linkHole).tribe == ControllableTribe || ControllableTribe == CellBase.Tribe.ALL){
					ActiveCell activeCell = (ActiveCell)linkHole;
					activeCell.CutTentacler(mouseDragLine);
				}
			}
		}
	}
	
	public void RegistMoveObj(Movement movement){
		moveList.Add(movement);
	}
	
	public void UnregistMoveObj(Movement movement){
		moveList.Remove(movement);
	}
	
	public void RegistWallObj(GameObject wall){
		wallList.Add(wall);
	}
	
	/// <summary>
	/// The wall's movement is also removed from moveList.
	/// </summary>
	public void UnregistWallObj(GameObject wall, Movement movement){
		wallList.Remove(wall);
		UnregistMoveObj(movement);
	}
	
	public List<Movement> GetMovementsById(int id){
		
		List<Movement> movements = new List<Movement>();
		
		foreach(Movement movement in moveList){
			if(movement.id == id){
				movements.Add(movement);	
			}
		}
		return movements;
	}
	
	public void RegistLinkable(LinkHole linkHole){
		linkableList.Add(linkHole);
	}	
	
	/// <summary>
	/// Pairs are compared by game object, so registering the same source and target a second time
	/// is ignored.
	/// </summary>
	public void RegistTarget(ActiveCell fromCell, LinkHole toLinkHole){
		if(!isRegistedTarget(fromCell, toLinkHole)){
			targets.Add(new TentaclerTarget(fromCell, toLinkHole));
		}
	}
	
	public bool isRegistedTarget(ActiveCell fromCell, LinkHole toLinkHole){
		foreach(TentaclerTarget target in targets){
			if(target.fromCell.gameObject == fromCell.gameObject && target.toLinkHole.gameObject == toLinkHole.gameObject){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// If several entries match, the last one wins; the result is null when none match.
	/// </summary>
	public Tentacler GetTentaclerTargetTo(ActiveCell fromCell, LinkHole toLinkHole){
		Tentacler tentacler = null;
		foreach(TentaclerTarget target in targets){
			if(target.fromCell.gameObject == fromCell.gameObject && target.toLinkHole.gameObject == toLinkHole.gameObject){
				tentacler = target.fromCell.GetTentaclerTargetTo(toLinkHole);
			}
		}
		return tentacler;
	}
	
	public List<Tentacler> GetTentaclersTargetTo(LinkHole toLinkHole){
		List<Tentacler> tentaclers = new List<Tentacler>();
		foreach(TentaclerTarget target in targets){
			if(target.toLinkHole.gameObject == toLinkHole.gameObject){
				tentaclers.Add(target.fromCell.GetTentaclerTargetTo(toLinkHole));
			}
		}
		return tentaclers;
	}
	
	/// <summary>
	/// Stops after the first match, which also keeps the foreach from continuing over a list it has
	/// just modified.
	/// </summary>
	public void UnresgistTarget(ActiveCell fromCell, LinkHole toLinkHole){
		foreach(TentaclerTarget target in targets){
			if(target.fromCell.gameObject == fromCell.gameObject && target.toLinkHole.gameObject == toLinkHole.gameObject){
				targets.Remove(target);
				break;
			}
		}
	}
	
	/// <summary>
	/// An inclusive test on x and y only, with z ignored. Every linkable is checked even after a
	/// hit.
	/// </summary>
	public bool IsPositionOfLinkable(Vector2 pos){
		bool isPositionOfLinkable = false;
		
		foreach(LinkHole linkHole in linkableList){
			
			Bounds bounds = linkHole.GetBounds();
			if(bounds.min.x <= pos.x){
				if(bounds.max.x >= pos.x){
					if(bounds.min.y <= pos.y){
						if(bounds.max.y >= pos.y){
							isPositionOfLinkable = true;
						}
					}
				}
			}
		}
		
		return isPositionOfLinkable;
	}
	
	public LinkHole GetLinkHoleOfPosition(Vector2 pos){
		foreach(LinkHole linkHole in linkableList){
			
			Bounds bounds = linkHole.GetBounds();
			// Using the bounds' own center z makes the test depend only on x and y. The first
			// containing linkable is returned.
			if(bounds.Contains(new Vector3(pos.x, pos.y, bounds.center.z))){
				return linkHole;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the live list rather than a copy, so callers see later registrations.
	/// </summary>
	public List<GameObject> GetAllWalls(){
		return wallList;
	}
	
	/// <summary>
	/// Sums getTotalSeed over active cells of the controllable tribe and skips inactive cells.
	/// </summary>
	public int GetTotalControllableSeed(){
		List<CellBase> cells = GetAllCells();
		
		int seed = 0;
		foreach(CellBase cell in cells){
			if(cell is ActiveCell && cell.tribe == ControllableTribe){
				seed += ((ActiveCell)cell).getTotalSeed();
			}
		}
		return seed; 
	}
	
	public List<CellBase> GetAllCells(){
		List<CellBase> cells = new List<CellBase>();
		
		foreach(LinkHole linkHole in linkableList){
			if(linkHole is CellBase){
				cells.Add((CellBase)linkHole);
			}
		}
		return cells;
	}
	
	/// <summary>
	/// Unlike GetAllRechableEnemyCells, this includes neutral cells. Distance is measured between
	/// transform positions and is inclusive.
	/// </summary>
	public List<CellBase> GetAllEnemyCells(CellBase midCell, float distance){
		List<CellBase> cells = new List<CellBase>();
		
		Vector3 midPos = midCell.transform.position;
		
		foreach(LinkHole linkHole in linkableList){
			if(linkHole is CellBase){
				CellBase cell = (CellBase)linkHole;
				Vector3 cellPos = cell.transform.position;
				if(midCell.tribe != cell.tribe && Vector3.Distance(midPos, cellPos) <= distance){
					cells.Add((CellBase)linkHole);
				}
			}
		}
		return cells;
	}
	
	public bool IsRechable(LinkHole fromLinkHole, LinkHole toLinkHole){
		
		Vector3 fromPos = fromLinkHole.transform.position;
		Vector3 toPos = toLinkHole.transform.position;
		
		float distance = Vector3.Distance(fromPos, toPos);
		
		Ray ray = new Ray(fromPos, toPos - fromPos);
		// Reachable when a ray whose length equals the distance between the two positions hits
		// nothing on layer 18.
		return !Physics.Raycast(ray, distance, 1 << 18);	
	}
	
	/// <summary>
	/// Here an enemy is a non-neutral cell of another tribe within distance, with a clear line on
	/// layer 18 from midCell.
	/// </summary>
	public List<CellBase> GetAllRechableEnemyCells(CellBase midCell, float distance){
		List<CellBase> cells = new List<CellBase>();
		
		Vector3 midPos = midCell.transform.position;
		
		foreach(LinkHole linkHole in linkableList){
			if(linkHole is CellBase){
				CellBase cell = (CellBase)linkHole;
				Vector3 cellPos = cell.transform.position;
				if(midCell.tribe != cell.tribe
				  && cell.tribe != CellBase.Tribe.NEUTRALITY
				  && Vector3.Distance(midPos, cellPos) <= distance
				  && IsRechable(midCell, cell)){
					cells.Add((CellBase)linkHole);
				}
			}
		}
		return cells;
	}
}

/// <summary>
/// Pairs a source cell with the linkable its tentacler aims at. GameBoard keys its lookups on the
/// two game objects.
/// </summary>
public class TentaclerTarget{
	public ActiveCell fromCell;
	public LinkHole toLinkHole;
	
	public TentaclerTarget(ActiveCell fromCell, LinkHole toLinkHole){
		this.fromCell = fromCell;
		this.toLinkHole = toLinkHole;
	}
}
