/*
 * A neutral cell that is captured by injected seeds. Tentaclers deliver seeds through
 * OnInjectSeed, and these feed an occupy power owned by one tribe and character. Seeds from a
 * different owner first wear that power down; once it passes zero, the new owner takes it over and
 * the halo is swapped. When the power reaches the cell's seed, GameBoard replaces this cell with
 * an active cell and passes the surplus on as extra seed.
 */
using UnityEngine;
using System.Collections.Generic;

public class InactiveCell : CellBase {

	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	public override void Initialize(){
	}
	
	public GameObject occupySeedObj;
	
	public GameObject haloChlory;
	public GameObject haloAstral;
	public GameObject haloFatty;
	public GameObject haloNuclia;
	public GameObject haloRaddy;
	public GameObject haloPeePee;
	
	GameObject haloPrefab;
	GameObject haloObj;

	override protected void invalidate(){
	}
	
	void invalidateOccupyState(){
		occupySeedObj.SendMessage("OnOccupySeedChange", occupy.power);
	}
	
	override protected bool isOccupied(){
		if(occupy.power >= seed){
			return true;
		}
		return false;
	}
	
	override protected void occupied(CellBase.Tribe tribe, CellBase.Character character, int marginPower, IAIBase newAI, float eventInterval){
		gameBoard.ChangeToActiveCell(this, tribe, character, marginPower, newAI, eventInterval);
	}
	
	override protected void mouseDown(Vector3 mousePos){
	}
	override protected void mouseMove(Vector3 mousePos){
	}
	
	override protected void mouseUp(Vector3 mousePos){
	}
	
	/// <summary>
	/// Reports the configured initial seed rather than the current seed field.
	/// </summary>
	public override int GetSeed(){
		return cellInformation.initSeed;
	}
	
	/// <summary>
	/// Set on capture, so further injections before the cell is destroyed don't convert it again.
	/// </summary>
	bool isOccuping;
	
	public override void AddSeed(int plusSeed, CellBase.Tribe tribe, CellBase.Character character, IAIBase newAI, float eventInterval){
		AddOccupyPower(tribe, character, plusSeed);
		invalidateOccupyState();
		if(isOccupied() && !isOccuping){
			isOccuping = true;
			// The surplus becomes the new cell's extra seed: seed 10 with power 13 gives a margin
			// of 3.
			int marginPoint = occupy.power - seed;
			occupied(occupy.tribe, occupy.character, marginPoint, newAI, eventInterval);
		}
	}
	
	public override int getTotalSeed () {
		return seed;	
	}
	
	/// <summary>
	/// A different owner subtracts from the current power and takes over once it drops below zero.
	/// For example, power 3 held by one owner and hit by 5 from another leaves 2 for the newcomer.
	/// </summary>
	protected override void AddOccupyPower(CellBase.Tribe tribe, CellBase.Character character, int power){
		if(occupy.tribe == tribe && occupy.character == character){
			occupy.power += power;
		}else{
			if(occupy.power >= 0){
				occupy.power -= power;
			}
			
			if(occupy.power < 0){
				occupy.tribe = tribe;
				occupy.character = character;
				occupy.power = Mathf.Abs(occupy.power);
				
				instantiageHalo(tribe);
			}
		}
	}
	
	/// <summary>
	/// Tribes with no branch here, such as ASTRAL, get no halo.
	/// </summary>
	private GameObject getPrefabOfHalo(CellBase.Tribe tribe){
		if(tribe == CellBase.Tribe.CHLORY){
			return haloChlory;
		}
		else if(tribe == CellBase.Tribe.FATTY){
			return haloFatty;
		}
		else if(tribe == CellBase.Tribe.NUCLIA){
			return haloNuclia;
		}
		else if(tribe == CellBase.Tribe.PEEPEE){
			return haloPeePee;
		}
		else if(tribe == CellBase.Tribe.RADDY){
			return haloRaddy;	
		}
		return null;
	}
	
	void instantiageHalo(CellBase.Tribe tribe){
		// destory preHalo
		if(haloObj != null){
			Destroy(haloObj.gameObject);	
		}
		
		haloPrefab = getPrefabOfHalo(tribe);
		if(haloPrefab != null){
			// instantiate Halo
			haloObj = (GameObject)Instantiate(haloPrefab);
			haloObj.transform.parent = transform;
			haloObj.transform.localPosition = new Vector3(0,0,0.01f);
		}
	}
	
	void invalidateOccupySeed(){
	}
	
	override protected void OnUnlinked(GameObject obj){
	}
	
	/// <summary>
	/// aParam holds the injecting Tentacler and the int seed count. The seeds are credited to the
	/// tribe, character, AI and event interval of the tentacler's parent cell.
	/// </summary>
	protected override void OnInjectSeed(object[] aParam){
		Tentacler targetTentacler = (Tentacler)aParam[0];
		int injectionSeed = (int)aParam[1];
		
		ActiveCell parentCell = targetTentacler.parentCell;
		GameObject parentObj = parentCell.gameObject;
		
		CellAI ai = parentObj.GetComponent<CellAI>();
		
		AddSeed(injectionSeed, parentCell.tribe, parentCell.character, ai.ai, parentCell.cellInformation.eventInterval);
	}
	
	void OnTranslate(Vector3 centerPos){
		this.centerPos = centerPos;
			
		List<Tentacler> tentaclers = gameBoard.GetTentaclersTargetTo(this);
		foreach(Tentacler tentacler in tentaclers){
			// Each tentacler aimed at this cell is sent its new link point, computed from its
			// parent cell's center.
			tentacler.SendMessage("OnTranslateTarget", linkHole.GetLinkPoint(tentacler.parentCell.GetCenterPoint()));
		}
	}
}
