/*
 * Seed total held by one tribe, starting at zero.
 */
using UnityEngine;

public class OccupySeed {
	
	public int seed;
	public CellInformation.Tribe tribe = CellInformation.Tribe.NEUTRALITY;
	
	public OccupySeed(CellInformation.Tribe tribe){
		this.tribe = tribe;
		seed = 0;
	}

}
