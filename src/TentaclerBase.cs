/*
 * Draws and measures one straight half of a tentacle: a sprite stretched from line.pos1 along
 * angle for distance, plus cores placed by their reverseDistance back from the tip. Setting
 * distance redraws at once, and angle caches its cosine and sine for core placement, so angle must
 * be set before cores are placed. Cores come from the pool under Core and go back there.
 * reallocateCoreList and allocateCoreList hand cores from one half to the other when a tentacle is
 * cut.
 */
using UnityEngine;
using System.Collections.Generic;

public class TentaclerBase {
	private Tentacler parentObj;
	public tk2dSprite baseSprite;
	float spriteWidth;
	public float _angle;
	float cosA;
	float sinA;
	float _distance;
	public List<Core> coreList = new List<Core> ();
	public int depositedSeed = 0;
	public Line2 line = Line2.zero;
	
	public TentaclerBase (tk2dSprite spritePrefab, Tentacler parentObj) {
		this.parentObj = parentObj;
		// The x scale is distance divided by this width: width 2 and distance 3 give 1.5.
		spriteWidth = parentObj.information.tentaclerSpritePrefab.GetBounds().size.x;
		baseSprite = (tk2dSprite) GameObject.Instantiate (spritePrefab);
		baseSprite.transform.parent = parentObj.transform;
		baseSprite.transform.localPosition = Vector3.zero;
	}
	
	public float angle {
		get {
			return _angle;
		}
		set {
			_angle = value;
			cosA = Mathf.Cos (value / 180 * Mathf.PI);
			sinA = Mathf.Sin (value / 180 * Mathf.PI);
		}
	}
	
	public float distance {
		get {
			return _distance;
		}
		set {
			_distance = value;
			Invalidate ();
		}
	}
	
	public void Invalidate () {
		if (baseSprite != null) {
			line.pos2 = line.PositionWithAngle (distance, angle);
			float scale = distance / spriteWidth;
			baseSprite.transform.position = Utils.vector2to3 (line.pos1, parentObj.transform .position.z);
			// A zero or negative length becomes a tiny positive x scale instead of 0 or a mirrored
			// sprite.
			if (scale <= 0) {
				scale = 0.0000001f;
			}
			
			baseSprite.transform.localScale = new Vector3 (scale, 1, 1);
			baseSprite.transform.rotation = Quaternion.Euler (0, 0, line.Angle ());
		}
		foreach (Core core in coreList) {
			locateCore (core);
		}
	}
	
	public void attachCoreOnReverseDistance (Core core, float axisZ) {
		// The z is set first because locateCore keeps the core's current z.
		core.core.transform.position = new Vector3 (0, 0, axisZ);
		locateCore (core);
		coreList.Add (core);
	}
	
	public void locateCore (Core core) {
		float coreDistance = distance - core.reverseDistance;
		Vector2 corePos = line.PositionWithAngle (coreDistance, cosA, sinA);
		core.core.transform.position = Utils.vector2to3 (corePos, core.core.transform.position.z);
		// Cores at or behind the start point are hidden.
		if (coreDistance <= 0) {
			core.ShowCore (false);
		} else {
			core.ShowCore (true);
		}
	}
	
	public void removeAllCore () {
		PoolManager pool = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>();
		foreach (Core core in coreList) {
			pool.Push ("Core", core.core);
		}
		coreList.Clear ();
	}
	
	public List<Core> reallocateCoreList (float totalDistance) {
		List<Core> excludedCoreList = new List<Core> ();
		for (int i = 0; i < coreList.Count; i++) {
			Core core = coreList[i];
			// Cores beyond the new length are handed out; the rest shift by the removed length.
			// With total 4 cut to 1.5, a core 3 back from the tip stays and gets reverse 0.5,
			// keeping it 1 from the start.
			if (totalDistance - core.reverseDistance > distance) {
				excludedCoreList.Add (core);
			} else {
				core.reverseDistance = core.reverseDistance - (totalDistance - distance);
			}
		}
		
		foreach (Core excludedCore in excludedCoreList) {
			coreList.Remove (excludedCore);
		}
		
		return excludedCoreList;
	}
	
	public void allocateCoreList (List<Core> coreList) {
		// The list is taken over, not copied. distance must already be this half's length: a moved
		// core 1 back from the old tip becomes 1.5 back on a half of 2.5.
		this.coreList = coreList;
		
		foreach (Core core in coreList) {
			core.reverseDistance = distance - core.reverseDistance;
		}
	}
}
