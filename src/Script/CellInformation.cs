/*
 * Serializable tribe settings whose seed bands map a seed count to a level and a tentacle count.
 */
using UnityEngine;

[System.Serializable]
public class CellInformation 
{	
	public enum Tribe
	{
		CHOLY,	
		ASTRAL,
		FATTY,
		NUCLIA,
		PEEPEE,
		RADDY,
		NEUTRALITY
	}
	
	public Tribe tribe;
	public int maxSeed;
	public LevelGap[] levelGaps;
	
	public float transferRate = 1;
	public int initSeed = 10;
	
	/// <summary>
	/// If bands overlap, the last matching band wins, and a seed in no band gives level 1. For
	/// example, bands 0–9→1 and 10–29→2 give level 2 for seed 15.
	/// </summary>
	public int getLevel(int seed)
	{
		int result = 1;
		
		foreach(LevelGap levelGap in levelGaps)
		{
			if(levelGap.underSeed <= seed && levelGap.upperSeed >= seed)
			{
				result = levelGap.level;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns 0 if no band has that level; otherwise the last match wins.
	/// </summary>
	public int getMaxTentaclerOfLevel(int level)
	{
		int result = 0;
		
		foreach(LevelGap levelGap in levelGaps)
		{
			if(levelGap.level == level)
			{
				result = levelGap.numberOfTentacler;
			}
		}
		
		return result;
	}
	
	public int getMaxTentaclerOfSeed(int seed)
	{
		return getMaxTentaclerOfLevel(getLevel(seed));
	}
}
