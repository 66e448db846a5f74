/*
 * Wraps a core GameObject with its CoreAnimation and a reverse distance; marking the core as
 * holding a seed plays the scale-up animation.
 */
using UnityEngine;

public class Core {

	public GameObject core;
	public CoreAnimation coreAni;
	// is control, targeting reverse movement
	public float reverseDistance;
	
	public Core(GameObject core, float reverseDistance)
	{
		this.core = core;
		this.coreAni = core.GetComponent<CoreAnimation>();
		this.reverseDistance = reverseDistance;
	}
	
	bool _isContainSeed = false;
	public bool isContainSeed
	{
		get { return _isContainSeed; } 
		
		set
		{
			_isContainSeed = value;
			// Only setting true animates, and each true assignment replays it; false just clears
			// the flag.
			if(value == true)
			{
				coreAni.PlayScaleUp();
			}
		}
	}
	
	public void ShowCore(bool isShow)
	{
		if(isShow && !core.renderer.enabled)
			core.renderer.enabled = true;
		else if(!isShow && core.renderer.enabled)
			core.renderer.enabled = false;
	}
}
