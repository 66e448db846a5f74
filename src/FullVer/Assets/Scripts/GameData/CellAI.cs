/*
 * Drives a computer-controlled cell and gives its strategy object a set of board queries and
 * orders. Each update adds frame time, and every timeRate seconds it passes the owning ActiveCell
 * and this component to ai.GoAI, which can then call the helpers here. The helpers read cells and
 * tentaclers from the GameBoard found in Awake. They filter them by tribe, line of sight, distance
 * or link kind, sort them, and issue link or retract orders. SortDistance shares the private
 * tempCell field with its comparer, so the pivot must be set before each distance sort.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CellAI : PausibleBehaviour
{
	/// <summary>
	/// Found by the GameBoard tag in Awake; every cell and tentacler query reads from it.
	/// </summary>
	private GameBoard board;
	private ActiveCell thisCell;
	private float timeSum;
    public IAIBase ai;
	
	/// <summary>
	/// Pivot for compareDistance, written only by SortDistance just before it sorts.
	/// </summary>
	private CellBase tempCell;
	
	/// <summary>
	/// Seconds between AI decisions; a value of zero or less stops GoAI from being called.
	/// </summary>
	public float timeRate = 5f;

	private void Awake()
	{		
		board = GameObject.FindGameObjectWithTag("GameBoard").GetComponent<GameBoard>();
		thisCell = gameObject.GetComponent<ActiveCell>();
	}

	private void Start()
	{
		// A random start phase between -timeRate/2 and timeRate/2 staggers AI turns. With timeRate
		// 5 and a start of -1.2, the first GoAI call comes after 6.2 seconds, then one comes every
		// 5 seconds.
		timeSum = UnityEngine.Random.Range(-timeRate/2, timeRate/2);
	}
	
	protected override void PausibleUpdate()
	{
        if (ai != null && timeRate > 0)
        {
   			timeSum += Time.deltaTime;
 	     	if(timeSum >= timeRate)
			{
				// Subtracting instead of resetting keeps the overshoot, so calls average one per
				// timeRate even when frame times are uneven.
				timeSum -= timeRate;		
  				ai.GoAI(thisCell, this);
			}
        }

	}
	
	public List<CellBase> GetAllCells()
	{
		return board.GetAllCells();
	}
	
	/// <summary>
	/// Keeps cells of any tribe other than board.ControllableTribe, neutral cells included.
	/// </summary>
	public List<CellBase> GetAllCellsWithoutControllable(){
		List<CellBase> allCells = board.GetAllCells();
	
		List<CellBase> returnValue = new List<CellBase>();
		
		foreach(CellBase cellBase in allCells){
			if(cellBase.tribe != board.ControllableTribe){
				returnValue.Add(cellBase);	
			}	
		}
		
		return returnValue;
	}	
	
	public List<CellBase> GetAllControllableCells(){
		List<CellBase> allCells = board.GetAllCells();
	
		List<CellBase> returnValue = new List<CellBase>();
		
		foreach(CellBase cellBase in allCells){
			if(cellBase.tribe == board.ControllableTribe){
				returnValue.Add(cellBase);	
			}	
		}
		
		return returnValue;		
	}
	
	public List<CellBase> GetAllAlly(CellBase ally)
	{
		List<CellBase> allCells = board.GetAllCells();
	
		List<CellBase> returnValue = new List<CellBase>();
		
		foreach(CellBase cellBase in allCells){
			// Keeps cells of the same tribe as ally, leaving out ally itself by GameObject
			// identity.
			if(cellBase.tribe == ally.tribe && cellBase.gameObject != ally.gameObject){
				returnValue.Add(cellBase);	
			}	
		}
		
		return returnValue;		
	}
		
	public List<CellBase> GetAllEnemyCells(CellBase thisCell)
	{
		List<CellBase> allCells = board.GetAllCells();
	
		List<CellBase> returnValue = new List<CellBase>();
		
		foreach(CellBase cellBase in allCells){
			// Enemies are cells of another tribe that is not NEUTRALITY; neutral cells are
			// gathered by GetAllNeuCells instead.
			if(cellBase.tribe != thisCell.tribe && cellBase.tribe != CellBase.Tribe.NEUTRALITY){
				returnValue.Add(cellBase);	
			}	
		}
		
		return returnValue;	
	}
	
	public List<CellBase> GetAllNeuCells()
	{
		List<CellBase> allCells = board.GetAllCells();
	
		List<CellBase> returnValue = new List<CellBase>();
		
		foreach(CellBase cellBase in allCells){
			if(cellBase.tribe == CellBase.Tribe.NEUTRALITY){
				returnValue.Add(cellBase);	
			}	
		}
		
		return returnValue;	
	}
	
	public List<Tentacler> GetAllTargetTo(CellBase cell)
	{
		return board.GetTentaclersTargetTo(cell);
	}
	 
	/// <summary>
	/// Returns the cells that this cell's non-idle tentaclers are aimed at, or null when the cell
	/// is not an ActiveCell.
	/// </summary>
	public List<CellBase> GetAllTargets(CellBase cell)
	{
        List<CellBase> returnVal = new List<CellBase>();
        List<Tentacler> tentaclers = GetAllTentaclers(cell);
        if (tentaclers != null)
        {
            foreach (Tentacler t in tentaclers)
            {
                if (t.state != Tentacler.State.NONE && t.targetLinkHole != null && t.targetLinkHole is CellBase)
                {
                    returnVal.Add((CellBase)t.targetLinkHole);
                }
            }

            return returnVal;
        }
        else {
            return null;
        }
	}
	
	/// <summary>
	/// Only ActiveCells own tentaclers, and the cell's own tentaclerList is returned, so callers
	/// that change it change the cell.
	/// </summary>
	public List<Tentacler> GetAllTentaclers(CellBase cell)
	{
		if( cell is ActiveCell )
			return ((ActiveCell)cell).tentaclerList;
		
		return null;	
	}
	
	/// <summary>
	/// Keeps cells whose straight segment from this object's position to their link point meets no
	/// collider in physics layer 18.
	/// </summary>
	public List<CellBase> FilterReachable(List<CellBase> cells)
	{
		List<CellBase> returnVal = new List<CellBase>();
		
		Vector3 thisPoint = this.transform.position;
		
		foreach(CellBase t in cells)
		{	
			Vector3 otherPoint = t.GetLinkPoint(thisPoint);
			
			Ray ray = new Ray(thisPoint, otherPoint-thisPoint);
			RaycastHit hitInfo = new RaycastHit();				
			float distance = Vector3.Distance(thisPoint, otherPoint);
			
			if(!Physics.Raycast(ray, out hitInfo, distance, 1 << 18))
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Runs the same line-of-sight test from this object's position, then also requires the planar
	/// distance from fromCell to be at most distance.
	/// </summary>
	public List<CellBase> FilterReachable(CellBase fromCell, List<CellBase> cells, float distance)
	{
		List<CellBase> returnVal = new List<CellBase>();
		
		Vector3 thisPoint = this.transform.position;
		
		foreach(CellBase t in cells)
		{	
			Vector3 otherPoint = t.GetLinkPoint(thisPoint);
			
			Ray ray = new Ray(thisPoint, otherPoint-thisPoint);
			RaycastHit hitInfo = new RaycastHit();				
			float dist = Vector3.Distance(thisPoint, otherPoint);
			
			if(!Physics.Raycast(ray, out hitInfo, dist, 1 << 18))
			{	
				if( GetDistance(fromCell, t) <= distance)
					returnVal.Add(t);
			}
		}
		
		return returnVal;
	}
	
	public List<CellBase> FilterInDistance(CellBase fromCell, List<CellBase> cells, float distance)
	{
		List<CellBase> dist = new List<CellBase>();
		
		foreach(CellBase tempCellBase in cells)
		{
			if(GetDistance(fromCell, tempCellBase) <= distance)
			{
				dist.Add(tempCellBase);	
			}
		}
		
		return dist;
	}
		
	/// <summary>
	/// Supply tentaclers link two cells of the same tribe; FilterAttack keeps the cell-targeted
	/// tentaclers that link different tribes.
	/// </summary>
	public List<Tentacler> FilterSupply(List<Tentacler> tentaclers)
	{
		List<Tentacler> returnVal = new List<Tentacler>();		
		
		foreach(Tentacler t in tentaclers)
		{
			if(t.targetLinkHole != null && t.targetLinkHole is CellBase && t.parentCell.tribe == ((CellBase)t.targetLinkHole).tribe)
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	public List<Tentacler> FilterAttack(List<Tentacler> tentaclers)
	{
		List<Tentacler> returnVal = new List<Tentacler>();		
		
		foreach(Tentacler t in tentaclers)
		{
			if(t.targetLinkHole != null && t.targetLinkHole is CellBase && t.parentCell.tribe != ((CellBase)t.targetLinkHole).tribe )
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Like FilterAttack, but keeps only ActiveCell targets for which board.isRegistedTarget
	/// returns false given the target and the tentacler's parent.
	/// </summary>
	public List<Tentacler> FilterOnlyAttack(List<Tentacler> tentaclers)
	{
		List<Tentacler> returnVal = new List<Tentacler>();		
		
		foreach(Tentacler t in tentaclers)
		{
			if(t.targetLinkHole != null && t.targetLinkHole is ActiveCell && !board.isRegistedTarget( (ActiveCell)t.targetLinkHole,t.parentCell) && t.parentCell.tribe != ((CellBase)t.targetLinkHole).tribe )
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	
	/// <summary>
	/// Drops tentaclers whose parent cell belongs to tribe; the overload below does the same for
	/// cells.
	/// </summary>
	public List<Tentacler> FilterExceptTribe(List<Tentacler> tentaclers, CellBase.Tribe tribe)
	{
		List<Tentacler> returnVal = new List<Tentacler>();
		
		foreach(Tentacler t in tentaclers)
		{
			if( t.parentCell.tribe != tribe )
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	public List<CellBase> FilterExceptTribe(List<CellBase> cells, CellBase.Tribe tribe)
	{
		List<CellBase> returnVal = new List<CellBase>();
		
		foreach(CellBase t in cells)
		{
			if( t.tribe != tribe )
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	public List<Tentacler> FilterTargetTribe(List<Tentacler> tentaclers, CellBase.Tribe tribe)
	{
		List<Tentacler> returnVal = new List<Tentacler>();
		foreach(Tentacler t in tentaclers)
		{
			LinkHole lh = t.targetLinkHole;
			if(lh != null && ((CellBase)lh).tribe == tribe )
				returnVal.Add(t);
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Sorts in place by ascending planar distance from pivot.
	/// </summary>
	public void SortDistance(CellBase pivot, List<CellBase> cells)
	{  
		tempCell = pivot;	
		
		cells.Sort(compareDistance);
	}	
	
	public void SortSeed(List<CellBase> cells)
	{
		cells.Sort(compareSeed);
	}

	/// <summary>
	/// Sorts by ascending risk; isReverse puts the highest risk first.
	/// </summary>
	public void SortRisk(List<CellBase> cells, bool isReverse)
	{
		cells.Sort(compareRisk);
		if(isReverse){
			cells.Reverse();
		}
	}
		
	public CellBase GetParent(Tentacler tentacler)
	{
		return tentacler.parentCell;
	}
		
	public int GetSeed(CellBase cell)
	{
		return cell.seed;
	}
	
	public int GetTotalSeed(CellBase cell)
	{
		return cell.getTotalSeed();
	}
	
	public Tentacler GetAvailableTentacler(CellBase cell)
	{
		if(cell is ActiveCell)
			return ((ActiveCell)cell).GetAvailableTentacler();
			
		return null;	
	}
	
	/// <summary>
	/// Counts tentaclers in the NONE state; a cell that is not an ActiveCell gives 0.
	/// </summary>
	public int GetAvaliableTentaclerCount(CellBase cell)
	{
		int returnVal = 0;
		
		if(cell is ActiveCell)
		{
			ActiveCell ac = (ActiveCell)cell;
			foreach(Tentacler t in ac.tentaclerList)
				if(t.state == Tentacler.State.NONE)
					returnVal++;
		}
		
		return returnVal;
	}
	
	public Tentacler.State GetTentaclerState(Tentacler tentacler)
	{
		return tentacler.state;
	}

	
	/// <summary>
	/// Uses only x and y, so depth is ignored: cells at (0,0,5) and (3,4,0) are 5 apart.
	/// </summary>
	public float GetDistance(CellBase cell1, CellBase cell2)
	{
		Vector3 dist = cell1.transform.position - cell2.transform.position;
		
		return Mathf.Sqrt( dist.x*dist.x + dist.y*dist.y );
	}
	
	/// <summary>
	/// Asks the first tentacler's information for the cell's level and seed; a cell with no
	/// tentaclers, or one that is not an ActiveCell, gives 0.
	/// </summary>
	public float GetSeedDistance(CellBase cell)
	{
		
		if( cell is ActiveCell )
		{
			ActiveCell ac = (ActiveCell)cell;
			if(ac.tentaclerList.Count > 0)
				return ac.tentaclerList[0].information.GetSeedDistance(ac.level, ac.seed);
		}		
		
		return 0;
	}
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be picked;
	/// an empty list gives null.
	/// </summary>
	public CellBase GetRandom(List<CellBase> cells)
	{
		if(cells.Count > 0)
			return cells[UnityEngine.Random.Range(0, cells.Count)];
		return null;
	}
	
	/// <summary>
	/// Only linked or locked tentaclers report a length, read from the LEFT segment; all others
	/// give 0.
	/// </summary>
	public float GetTentaclerDistance(Tentacler tentalcer)
	{
		if(tentalcer.state == Tentacler.State.LINKED || tentalcer.state == Tentacler.State.LOCKED)
			return tentalcer.tentaclers[Tentacler.LEFT].distance;
	
		return 0;
	}	
	
	/// <summary>
	/// Keeps cells1 order and its duplicates, removing any member that cells2 contains.
	/// </summary>
	public List<CellBase> Difference(List<CellBase> cells1, List<CellBase> cells2)
	{
		List<CellBase> returnVal = new List<CellBase>();	
		
		foreach(CellBase cell in cells1)
		{
			if(!cells2.Contains(cell))
				returnVal.Add(cell);	
		}
		
		return returnVal;
	}
	
	public CellBase GetTargetCell(Tentacler tentacler)
	{
		if(tentacler.targetLinkHole is CellBase)
			return (CellBase)tentacler.targetLinkHole;
		
		return null;	
	}
	
	/// <summary>
	/// Returns the first tentacler of fromCell whose target is toCell's GameObject, or null.
	/// </summary>
	public Tentacler GetTentacler(CellBase fromCell, CellBase toCell)
	{
		if( fromCell is ActiveCell )
		{
			ActiveCell ac = (ActiveCell)fromCell;
			
			foreach(Tentacler t in ac.tentaclerList)
			{
				if(t.targetLinkHole != null)
				{
					if(t.targetLinkHole.gameObject == toCell.gameObject)
						return t;					
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The tentacler only identifies its parent cell, and the link request goes through that cell's
	/// TryLinkTo.
	/// </summary>
	public void SetTarget(Tentacler tentacler, CellBase cell)
	{
		if(tentacler != null){
			tentacler.parentCell.TryLinkTo(cell);
		}
	}
	
	public void SetTarget(CellBase cell, CellBase target)
	{
		if(cell is ActiveCell){
			((ActiveCell)cell).TryLinkTo(target);
		}
		return;
	}
	
	public void SetReturn(Tentacler tentacler)
	{
		if(tentacler != null){			
			tentacler.SetReturning();
		}
	}
	
	/// <summary>
	/// Skips null entries and idle (NONE) entries.
	/// </summary>
	public void SetReturn(List<Tentacler> tentaclers)
	{
		foreach(Tentacler t in tentaclers)
			if(t != null && t.state != Tentacler.State.NONE)
				t.SetReturning();
	}
	
	/// <summary>
	/// Only a linked tentacler is cut to a distance; in any other state it is pulled back instead.
	/// </summary>
	public void CutDistance(Tentacler tentacler, float distance)
	{
		if(tentacler.state == Tentacler.State.LINKED)
			tentacler.CutTentacler(distance);
		else
			tentacler.SetReturning();
	}
	
	/// <summary>
	/// Returns one parent per tentacler, so a parent with several tentaclers appears several times.
	/// </summary>
	public List<CellBase> TentaclersToCells(List<Tentacler> tentaclers)
	{
		List<CellBase> returnVal = new List<CellBase>();
		
		foreach(Tentacler t in tentaclers)
			returnVal.Add(GetParent(t));
		
		return returnVal;
	}
	
	
	public List<CellBase> TentaclersToTargetCells(List<Tentacler> tentaclers)
	{
		List<CellBase> returnVal = new List<CellBase>();
		
		foreach(Tentacler t in tentaclers){
            if (t.targetLinkHole != null && t.targetLinkHole is CellBase)
                returnVal.Add((CellBase)t.targetLinkHole);
            }
		
		return returnVal;
	}
	
	/// <summary>
	/// Risk rises with attackers and falls with supporters and with the cell's own seed. For
	/// example, 3 attacks, 1 supply and a seed of 40 give 3 - 1 - 2 = 0.
	/// </summary>
	public float GetRisk(CellBase cell)
	{
		int tempSeed = GetSeed(cell);

		int selfSeed = GetTotalSeed(cell);
		List<Tentacler> tentaclers = GetAllTargetTo(cell);
		int supportCount = FilterSupply(tentaclers).Count;
		int attackCount = FilterOnlyAttack(tentaclers).Count; 

		return attackCount - supportCount - (tempSeed / 20.0f);
	}
		
	/// <summary>
	/// These ascending comparers back the Sort helpers. Each one recomputes its key on every
	/// comparison, so compareRisk queries the board again each call.
	/// </summary>
	private int compareDistance(CellBase c1, CellBase c2)
	{
		float dist1 = GetDistance(tempCell, c1);
		float dist2 = GetDistance(tempCell, c2);
		
		if(dist1==dist2)
			return 0;
	
		if(dist1 >= dist2)
			return 1;
		else
			return -1;	
	}
	
	private int compareSeed(CellBase c1, CellBase c2)
	{
		float seed1 = GetTotalSeed(c1);
		float seed2 = GetTotalSeed(c2);	
		
		if(seed1==seed2)
			return 0;
	
		if(seed1 >= seed2)
			return 1;
		else
			return -1;
	}

	private int compareRisk(CellBase c1, CellBase c2)
	{
		float risk1 = GetRisk(c1);
		float risk2 = GetRisk(c2);		
		if(risk1==risk2)
			return 0;
	
		if(risk1 >= risk2)
			return 1;
		else
			return -1;
	}
}
