/*
 * Serializable cell settings: the starting seed, the seed cap that CellBase clamps to, and an
 * event interval.
 */
using UnityEngine;
using System;

[Serializable]
public class CellBasedInformation
{
	public int initSeed = 1;
	public int maxSeed = 99;
	public float eventInterval = -1;
	
	public CellBasedInformation(int initSeed, int maxSeed)
	{
		this.initSeed = initSeed;
		this.maxSeed = maxSeed;
	}
}
