/*
 * Pulses a tk2d sprite from scale 1 up to 2 and back to 1, each half lasting duration seconds and
 * advanced only by the pausable update. PlayScaleUp restarts the pulse, activation from the pool
 * resets the scale to 1, and deactivation halts any pulse in progress.
 */
using UnityEngine;

public class CoreAnimation : PausibleBehaviour, IPool {
	private tk2dSprite sprite;
	private bool inverseScale = false;
	private bool onScale = false;
	private float timeSum = 0;
	
	public float duration = 0.25f;

	void Awake () {
		sprite = gameObject.GetComponent <tk2dSprite>();
	}
	
	void Start () {
	}
	
	protected override void PausibleUpdate () {
		if (onScale) {
			timeSum += Time.deltaTime;
			if (!inverseScale) {
				float scale = Mathf.Lerp (1, 2, timeSum / duration);
				sprite.scale = new Vector3 (scale, scale, 1);
				
				if (timeSum >= duration) {
					// Subtracting keeps the overshoot, so the shrink half starts partway in: with
					// duration 0.25 and timeSum 0.27 it goes on from 0.02.
					timeSum -= duration;
					inverseScale = true;
				}
			} else {
				float scale = Mathf.Lerp (2, 1, timeSum / duration);
				sprite.scale = new Vector3 (scale, scale, 1);
				
				if (timeSum >= duration) {
					onScale = false;
				}
			}
		}
	}
	
	public void PlayScaleUp () {
		timeSum = 0;
		onScale = true;
		inverseScale = false;
	}
	
	void OnCompleteScale () {
	}
	
	#region implement IPool members
	public void OnPoolActive () {
		sprite.scale = new Vector3 (1, 1, 1);
	}
	
	public void OnPoolDeactive () {
		onScale = false;
	}
	#endregion
}
