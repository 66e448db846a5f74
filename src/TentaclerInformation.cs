/*
 * Holds the inspector-tuned settings for tentacles, read through getters that take a level and a
 * seed count, which none of them uses. The spread interval is 0.6 times its stored value and
 * linking and locking speeds are 1.2 times theirs, so linkingRate 5 grows 6 units per second.
 * GetCoreGap and GetCoreDistanceGap both return coreDistanceGap.
 */
using UnityEngine;

[System.Serializable]
public class TentaclerInformation {
	[SerializeField]
	private float seedDistance;
	[SerializeField]
	private float coreDistanceGap;
	[SerializeField]
	private float linkingRate;
	[SerializeField]
	private float lockingRate;
	[SerializeField]
	private float returiningRate;
	[SerializeField]
	private float spreadRate;
	
	public tk2dSprite tentaclerSpritePrefab;
	public GameObject coreSpritePrefab;
	public float coreAxisZ = -0.01f;
	
	public string tentaclerSpriteName = "";
	public string coreSpriteName = "";

	public float GetReturningRate (int level, int seed) {
		return returiningRate;
	}
	
	public float GetSpreadRate (int level, int seed) {
		return spreadRate * 0.6f;
	}
	
	public float GetCoreGap (int level, int seed) {
		return coreDistanceGap;
	}
	
	public float GetLinkingRate (int level, int seed) {
		return linkingRate * 1.2f;
	}
	
	public float GetLockingRate (int level, int seed) {
		return lockingRate * 1.2f;
	}
	
	public float GetSeedDistance (int level, int seed) {
		return seedDistance;
	}
	
	public float GetCoreDistanceGap (int level, int seed) {
		return coreDistanceGap;
	}
}
