/*
 * Tracks the seeds each tribe has put into a neutral cell, one OccupySeed per tribe, kept in order
 * of first arrival.
 */
using UnityEngine;
using System.Collections.Generic;

public class Neutrality:PausibleBehaviour 
{
	public CellInformation cellInformation;
	
	public int initSeed;
	public int occupySeed;
	
	private List<OccupySeed> occupies = new List<OccupySeed>();
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	protected override void PausibleUpdate ()
	{
	
	}
	
	/// <summary>
	/// Returns the first tribe in insertion order whose total reaches upperSeed, not the largest:
	/// with A at 5 added before B at 8, a threshold of 5 gives A; null if none reaches it.
	/// </summary>
	public OccupySeed getUpperSeed(int upperSeed){
		
		OccupySeed occupy = null;
		foreach(OccupySeed o in occupies){
			if(o.seed >= upperSeed){
				occupy = o;
				break;
			}
		}
		
		return occupy;
	}
	
	/// <summary>
	/// A tribe's first seed creates its entry and later ones add to it; negative values are added
	/// as they are.
	/// </summary>
	public void addSeed(int seed, CellInformation.Tribe tribe){
		
		OccupySeed occupySeed = getOccupySeed(tribe);
		if(occupySeed == null){
			occupySeed = new OccupySeed(tribe);
			occupies.Add(occupySeed);
		}
		
		occupySeed.seed += seed;
		
	}
	
	public OccupySeed getOccupySeed(CellInformation.Tribe tribe){
		OccupySeed occupySeed = null;
		
		foreach(OccupySeed occSeed in occupies){
			if(occSeed.tribe == tribe){
				occupySeed = occSeed;
				break;
			}
		}
		
		return occupySeed;
	}

}
