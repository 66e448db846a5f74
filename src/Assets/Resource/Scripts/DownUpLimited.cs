/*
 * Bobs this object vertically within maxDown below and maxUp above its start. Direction flips
 * randomly, and it also flips at either limit.
 */
using UnityEngine;

public class DownUpLimited : PausibleBehaviour {

	public float maxUp = 0.5f;
	public float maxDown = 0.5f;
	public float rate = 0.1f;
	public int changeChance = 5;
	public enum State {
		DOWN,
		UP,
		RANDOM,
	}
	public State initState;

	float curY = 0;

	// Use this for initialization
	void Start () {
		if (initState == State.RANDOM) {
			if (Random.value * 100 >= 50) {
				initState = State.UP;
			} else {
				initState = State.DOWN;
			}
		} 
	}
	
	// Update is called once per frame
	override protected void PausibleUpdate () {
		// Flips with a chance of changeChance in 1000 each frame, so 5 gives 0.5%.
		if (Random.Range(0, 1000) < changeChance) {
			if (initState == State.DOWN) {
				initState = State.UP;
			} else if (initState == State.UP) {
				initState = State.DOWN;
			}
		}

		float move = 0;

		if (initState == State.UP) {
			// Clamps the step at the limit: with maxUp 0.5, curY 0.48 and a step of 0.05, it moves
			// only 0.02.
			move = Mathf.Min(Time.deltaTime * rate, (maxUp - curY)); 
		} else {
			move = - Mathf.Min(Time.deltaTime * rate, (maxDown + curY));
		} 

		curY += move;

		transform.Translate(0, move, 0);

		if (initState == State.DOWN && curY <= -maxDown) {
			initState = State.UP;
		} else if (initState == State.UP && curY >= maxUp) {
			initState = State.DOWN;
		}
	}
}
