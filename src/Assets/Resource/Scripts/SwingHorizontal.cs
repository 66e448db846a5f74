/*
 * Slides this object back and forth between the left and right screen edges in world space. The
 * edges are inset by half the renderer's width, so the object stays fully visible, and it reverses
 * on reaching either bound.
 */
using UnityEngine;

public class SwingHorizontal : PausibleBehaviour {
	
	int rateCount = 0;
	public float rate = 0.1f;
	public enum State {
		LEFT,
		RIGHT,
	}
	public State initState;
	State state;

	// Use this for initialization
	void Start () {
		state = initState;
	}
	
	// Update is called once per frame
	override protected void PausibleUpdate () {
		float cameraMinX = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x;
		float cameraMaxX = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(),0,0)).x;

		float width = renderer.bounds.size.x / 2;
		
		float min = cameraMinX + width;
		float max = cameraMaxX - width;
		
		float moveLeft = transform.position.x - min;
		float moveRight = max - transform.position.x;

		if (state == State.LEFT && moveLeft <= 0) {
			state = State.RIGHT;
		} else if (state == State.RIGHT && moveRight <= 0) {
			state = State.LEFT;
		}

		float move = Time.deltaTime * rate;
		float moveX = 0;

		if (state == State.LEFT) {
			// Caps the step at the remaining room, so the object stops exactly at the edge.
			moveX = -Mathf.Min(move, moveLeft);
		} else {
			moveX = Mathf.Min(move, moveRight);
		}

		transform.Translate(moveX, 0, 0);
	}
}
