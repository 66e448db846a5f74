/*
 * Shows a slash sprite that follows the mouse while the left button is held, rotated along the
 * drag direction. It is hidden when the mouse stops or the button is released.
 */
using UnityEngine;

public class MouseCut : PausibleBehaviour {
	
	tk2dAnimatedSprite ani;
	bool isMouseDown = false;

	Vector3 preMousePos = Vector3.zero;
	Vector3 mousePos = Vector3.zero;
	
	void Start () {
		ani = this.gameObject.GetComponent<tk2dAnimatedSprite>();
		this.renderer.enabled = false;
	}
	
	// Update is called once per frame
	override protected void PausibleUpdate () {
		if (Input.GetMouseButtonDown(0)) { 
			isMouseDown = true;
			ani.Start();

			mousePos = Input.mousePosition;

			mousePos = Camera.main.ScreenToWorldPoint(mousePos);
			// The object's own z is kept, so the sprite stays on its layer.
			mousePos.z = transform.position.z;
		} else if (Input.GetMouseButtonUp(0)) {
			this.renderer.enabled = false;
			isMouseDown = false;
			ani.Stop();
		}

		if (isMouseDown) {
			// On the press frame both positions are equal, so the sprite stays hidden until the
			// mouse moves.
			preMousePos = mousePos;
			mousePos = Input.mousePosition;

			mousePos = Camera.main.ScreenToWorldPoint(mousePos);
			mousePos.z = transform.position.z;

			float diffX = mousePos.x - preMousePos.x;
			float diffY = mousePos.y - preMousePos.y;
		
			if (diffX == 0 && diffY == 0) {
				this.renderer.enabled = false;
				return;
			}

		    // Converts the drag direction to degrees, so a step of (1,1) gives 45.
		    float angle = Mathf.Atan2(diffY, diffX) * 180 / Mathf.PI;
			transform.rotation = Quaternion.Euler(0, 0, angle);
			ani.transform.position = mousePos;
			this.renderer.enabled = true;

			if (!ani.isPlaying() || ani.paused) {
				ani.Play();
			}
		}
	}
}
