/*
 * Every rate+1 frames, moves this object up by moveY, nudges it randomly left, straight or right,
 * and tilts it by angZ to match.
 */
using UnityEngine;

public class UpHorizontalLimited : PausibleBehaviour {

	int rateCount = 0;
	public int rate = 2;
	public float moveY = 0.001f;
	public float moveX = 0.001f;
	public float angZ = 2.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	override protected void PausibleUpdate () {
		rateCount++;

		int direction = (int) (Random.value * 100);
		// Maps a value from 0 to 99 onto −1, 0 or 1.
		direction = (direction % 3) - 1;

		if (rateCount > rate) {
			rateCount = 0;
	
			transform.Translate(moveX * direction, moveY, 0);
			transform.Rotate(0, 0, angZ * direction);
		}
	}
}
