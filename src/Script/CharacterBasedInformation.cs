/*
 * Serializable per-character data: sprite and tentacle prefabs, seed bands that give a level, and
 * formulas for the transfer and seed-growth rates.
 */
using UnityEngine;

[System.Serializable]
public class CharacterBasedInformation 
{
	public CellBase.Character character;
	public GameObject characterSpritePrefab;
	public LevelGap[] levelGaps;
	
	public float transferRate;
	public float seedUpRate;
	
	public Tentacler tentaclerPrefab;
	
	[System.Serializable]
	public class LevelGap 
	{
		public int level;
		public int numberOfTentacler;
		
		public int underSeed;
		public int upperSeed;
	}
	
	/// <summary>
	/// The last matching band wins, and a seed outside every band gives level 1.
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
	
	/// <summary>
	/// The rate falls as seed rises. Seed 0 gives 3.0, seed 30 gives 2.25/1.95 ≈ 1.15, seed 120
	/// gives about 0.405, and anything above 120 is fixed at 0.4.
	/// </summary>
	public float GetTransferRate(int level, int seed)
	{
		if(seed > 120)
			return 0.4f;
		else
			return 2.25f/(0.75f+0.04f*seed);

	}
	
	/// <summary>
	/// The rate grows with the number of tentacles in use: 2.7 for none, 2.9 for one, 3.1 for two,
	/// and 3.4 for three or more.
	/// </summary>
	public float GetSeedUpRate(int level, int seed, int usedTentacler)
	{
		if(usedTentacler < 1)
			return 2.7f;
		if(usedTentacler == 1)
			return 2.9f;
		if(usedTentacler == 2)
			return 3.1f;
		
		return 3.4f;
	}
}
