/*
 * Applies timed buffs to the game object it sits on and undoes them when they expire. A buff is
 * first held as onSelectBuff. A click (jyOnMouseDown) then hands it to its receiver, spreads
 * BREAK_WALL to nearby walls, and adds it to buffList. Adding replaces any buff of the same type,
 * detaching the old one before the new one is attached. Each unpaused frame advances every buff's
 * time and detaches those whose time has reached their duration.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffManager : PausibleBehaviour {
	
	public bool isOnSelecBuff = false;
	public Buff onSelectBuff = null;
	
	public List<Buff> buffList = new List<Buff>();
	
	// Use this for initialization
	void Awake () {
	}
	
	/// <summary>
	/// Time is added before the timeout check, so a buff with duration 0 is removed on the first
	/// update after it is added.
	/// </summary>
	protected override void PausibleUpdate () {
		// add duration time
		AddBuffTime(Time.deltaTime);
		
		// remove timeover buff
		RemoveTimeoutBuff();
	}
	
	// ---------------------------------------------
	// buff attatcher,detatcher
	// ---------------------------------------------
	private void DetatchBuff(Buff buff){
		// Reverses the multiplier change made by AtachBuffNoCancel using the same values[0], so
		// attaching and then detaching one speed buff leaves seedUpMuliplyer unchanged, and
		// seedUpTimeSum restarts. Only the two speed types are reversed here; the other types only
		// lose their effect object.
		ActiveCell activeCell = this.gameObject.GetComponent<ActiveCell>();
		if(activeCell != null){
			if(buff.type == Buff.Type.SEED_SPEED_UP){
				activeCell.seedUpTimeSum = 0;
				activeCell.seedUpMuliplyer += buff.values[0];
			}else if(buff.type == Buff.Type.SEED_SPEED_DOWN){
				activeCell.seedUpTimeSum = 0;
				activeCell.seedUpMuliplyer -= buff.values[0];
			}
		}
		if(buff.effectObj != null){
			Destroy(buff.effectObj);
		}
	}
	
	/// <summary>
	/// Applies a buff's immediate effect without notifying the item manager, and records its start
	/// time.
	/// </summary>
	private void AtachBuffNoCancel(Buff buff){
		CellBase cell = this.gameObject.GetComponent<CellBase>();
		ActiveCell activeCell = cell is ActiveCell ? (ActiveCell)cell : null;
		buff.startTime = Time.time;
		if(cell != null){
			if(buff.type == Buff.Type.SEED_SPEED_UP && activeCell != null){		// speed up
				activeCell.seedUpMuliplyer -= buff.values[0];
			}else if(buff.type == Buff.Type.SEED_SPEED_DOWN && activeCell != null){		// speed down
				activeCell.seedUpMuliplyer += buff.values[0];
			}else if((buff.type == Buff.Type.SEED_PLUS)){					// seed plus
				activeCell.seed += (int)buff.values[0];
			}else if((buff.type == Buff.Type.SEED_MINUS)){					// seed minus 
				// Caps the loss so at least one seed remains: seed 5 with values[0] of 10 loses 4
				// and ends at 1.
				activeCell.seed -= (int)Mathf.Min(buff.values[0], activeCell.seed - 1);
			}else if((buff.type == Buff.Type.NUCLIA_SEED_PLUS)){
				if(activeCell != null){
					// objs must hold, in this order, the tribe, character, AI and event interval
					// that the added seeds are credited to.
					activeCell.AddSeed((int)buff.values[0], (CellBase.Tribe)buff.objs[0], (CellBase.Character)buff.objs[1], (IAIBase)buff.objs[2], (float)buff.objs[3]);
				}
			}else if((buff.type == Buff.Type.CHANGE_TO_CHLORY)){
				// Turns this cell into a Chlory active cell with no extra seeds, no AI and an
				// event interval of -1.
				GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>().ChangeToActiveCell(cell, CellBase.Tribe.CHLORY, CellBase.Character.CHLORY, 0, null, -1);
			}
			
			if(buff.effectPrefab != null){
				buff.effectObj = InstanciateEffect(buff);
			}
		}else{
			// Objects without a CellBase, such as walls reached by the spread in jyOnMouseDown,
			// react only to BREAK_WALL.
			if(buff.type == Buff.Type.BREAK_WALL){
				BreakWall();
			}
		}
	}
	
	void AtatchBuff(Buff buff){
		AtachBuffNoCancel(buff);
		
		// For these four types, the item manager receives CancelItem with the buff type after the
		// effect has been applied.
		if(buff.type == Buff.Type.BREAK_WALL || buff.type == Buff.Type.CHANGE_TO_CHLORY || buff.type == Buff.Type.SEED_PLUS || buff.type == Buff.Type.SEED_MINUS){
			GameObject.FindGameObjectWithTag("ItemManager").SendMessage("CancelItem", buff.type);
		}
	}
	
	// ---------------------------------------------
	// addBuff
	// ---------------------------------------------
	private void AddBuff(Buff buff){
		// Through this path buffList keeps at most one buff per type, and the old buff's effects
		// are undone before the new ones apply, so they don't stack.
		Buff preBuff = IsContainBuff(buff.type);
		if(preBuff != null){
			buffList.Remove(preBuff);
			DetatchBuff(preBuff);
		}
		buffList.Add(buff);
		AtatchBuff(buff);
	}
	
	// ---------------------------------------------
	// onSelectBuff set,reset
	// ---------------------------------------------
	private void RemoveOnSelectBuff(){
		isOnSelecBuff = false;
	}
	
	private void AddOnSelectBuff(Buff buff){
		onSelectBuff = buff;
		isOnSelecBuff = true;
	}
	
	// ------------------------------------
	// mouse event modular
	// ------------------------------------
	void OnMouseDownBuff(){
		if(onSelectBuff != null){
			AddBuff(onSelectBuff);
			onSelectBuff = null;
		}
	}
	
	void jyOnMouseDown(Vector3 pos){
		if(isOnSelecBuff){
			if(onSelectBuff.type == Buff.Type.BREAK_WALL){
				GameBoard gameBoard = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
				List<GameObject> wallList = gameBoard.GetAllWalls();
				
				foreach(GameObject wall in wallList){
					if(wall != null){
						Vector3 wallPos = wall.transform.position;
						Line2 line = new Line2(pos, wallPos);
						// values[1] is the radius around the click. For example, with 2, a wall
						// whose position is 1.5 from the click receives the buff.
						if(line.Distance() < onSelectBuff.values[1]){
							if(wall.gameObject != this.gameObject){
								// The spread goes through AtachBuffNoCancel, so walls only break:
								// they don't store the buff and don't send CancelItem.
								wall.gameObject.SendMessage("AtachBuffNoCancel", onSelectBuff);
							}
						}
					}
				}
			}
		}
		
		if(isOnSelecBuff){
			Buff buff = onSelectBuff;
			if(buff != null && buff.receiver != null){
				buff.receiver.SendMessage("OnAddBuff", buff);
			}
			OnMouseDownBuff();
		}
	}
	
	// -------------------------------------
	// buffList modular
	// -------------------------------------
	Buff IsContainBuff(Buff.Type type){
		foreach(Buff buff in buffList){
			if(buff.type == type){
				return buff;
			}
		}
		return null;
	}
	
	void RemoveTimeoutBuff(){
		// Timed-out buffs are gathered first because removing from buffList while a foreach is
		// iterating it would throw.
		List<Buff> removeList = new List<Buff>();
		foreach(Buff buff in buffList){
			if(buff.duration <= buff.time){
				removeList.Add(buff);
			}
		}
		
		foreach(Buff buff in removeList){
			buffList.Remove(buff);
			DetatchBuff(buff);
		}
	}
	
	void AddBuffTime(float time){
		foreach(Buff buff in buffList){
			buff.time += time;
		}
	}
	
	GameObject InstanciateEffect(Buff buff){
		if(buff.effectPrefab != null){
			Vector3 pos = transform.position;
			GameObject obj = (GameObject)Instantiate(buff.effectPrefab, 
													 new Vector3(pos.x, pos.y, pos.z+0.001f),
													 Quaternion.identity);
			
			// BREAK_WALL effects are left unparented because AniComplete destroys this object,
			// which would also destroy its children.
			if(buff.type != Buff.Type.BREAK_WALL){
				obj.transform.parent = transform;
			}
			return obj;
		}
		return null;
	}
	
	public void BreakWall(){
		Animation ani = Utils.getChildObj(gameObject, "Wall").GetComponent<Animation>();
		ani.Play();
	}
	
	/// <summary>
	/// Runs when the wall animation finishes. It spawns the first stored buff's effect if that buff
	/// has a prefab, then destroys this object.
	/// </summary>
	public void AniComplete(){
		if(buffList.Count > 0 && buffList[0].effectPrefab != null){
			buffList[0].effectObj = InstanciateEffect(buffList[0]);
		}
		
		Destroy(gameObject);	
	}
}
