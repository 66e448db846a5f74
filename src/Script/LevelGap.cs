/*
 * Serializable seed band mapping seeds from underSeed to upperSeed, inclusive, to a level and a
 * tentacle count.
 */
using UnityEngine;

[System.Serializable]
public class LevelGap {
	public int level;
	public int numberOfTentacler;
	
	public int underSeed;
	public int upperSeed;
}
