/*
 * Places a GUIText object at a screen anchor plus an offset, and can scale it against the screen's
 * aspect ratio. Awake takes the first camera that renders the object's layer, Start applies the
 * settings once, and LateUpdate applies them again on every frame while onInvalidate is set. The
 * offset is multiplied by the parent's local scale, added to the anchor's world point and to the
 * parent's world position, and the result is turned into the viewport coordinates that GUIText
 * positions use.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUITextToObject : MonoBehaviour {
	public Vector3 position = Vector3.zero;
	
	public bool onPosition = false;
	public bool onScale = false;
	
	public Camera camera;
	
	private Transform thisTransform;
	private Transform parentTransform;

	public enum BasePosition {
		CENTER,
		TOP_LEFT,
		TOP_RIGHT,
		CENTER_LEFT,
		BOTTOM_RIGHT,
		CENTER_RIGHT,
	};
	
	public BasePosition basePosition;
	
	public float scale;
	
	public bool onInvalidate = false;
	
	// Use this for initialization
	void Awake () {
		foreach (Camera camera in Camera.allCameras) {
			// Shift binds tighter than &, so this tests the object's layer bit; with no match,
			// camera keeps its inspector value.
			if ((camera.cullingMask & 1 << gameObject.layer) > 0) {
				this.camera = camera;
				break;
			}
		}
		thisTransform = transform;
		parentTransform = transform.parent;
	}
	
	void Start () {
		Invalidate ();
	}
	
	void LateUpdate () {
		if (onInvalidate) {
			Invalidate ();
		}
	}
	
	private void Invalidate () {
		if (onScale) {
			InvalidateScale ();
		}
		if (onPosition) {
			InvalidatePosition ();
		}
	}
	
	private void SetInvalidate (bool onInvalidate) {
		this.onInvalidate = onInvalidate;
	}
	
	private void InvalidateScale () {
		// With a 1280x720 screen the rate is 0.5625, so a scale of 0.1 gives a local scale of
		// (0.05625, 0.1, 1).
		float rate = (float) Screen.height / (float) Screen.width;
		transform.localScale = new Vector3 (scale * rate, scale, 1);
	}
	
	// ±âÁØÀÌ¸ðµå¿¡ µû¶ó Position°ªÀÌ ´Ù¸£°Ô Àû¿ëµÈ´Ù.
	private void InvalidatePosition () {
		Vector3 position = Vector3.zero;
		position = new Vector3 (this.position.x, this.position.y, this.position.z);
		
		// ºÎ¸ðÀÇ ½ºÄÉÀÏÀ» Àû¿ë½ÃÅ²´Ù. Æ÷Áö¼ÇÀÌ ÀÌ»óÇÏ´Ù.
		// Text¸¦ ¾¾¾Õ¿¡ ¿Ã·ÁÁá¾ß ÇÏ´Âµ¥ ±×°Å´Â »ç¿ëÇÏ±â »Ç¾ÈÇÔ.
		Vector3 rate = new Vector3 (1, 1, 1);
		if (parentTransform != null) {
			rate.x *= parentTransform.localScale.x;
			rate.y *= parentTransform.localScale.y;
		}
		
		// CENTER matches no branch, so its anchor stays at the world origin.
		Vector3 basicPoint = Vector3.zero;
		if (basePosition == BasePosition.TOP_LEFT) {
			basicPoint = camera.ViewportToWorldPoint (new Vector3 (0, 1, 10));
		} else if (basePosition == BasePosition.TOP_RIGHT) {
			basicPoint = camera.ViewportToWorldPoint (new Vector3 (1, 1, 10));
		} else if (basePosition == BasePosition.CENTER_LEFT) {
			basicPoint = camera.ViewportToWorldPoint (new Vector3 (0, 0.5f, 0));
		} else if (basePosition == BasePosition.BOTTOM_RIGHT) {
			basicPoint = camera.ViewportToWorldPoint (new Vector3 (1, 0, 0));
		} else if (basePosition == BasePosition.CENTER_RIGHT) {
			basicPoint = camera.ViewportToWorldPoint (new Vector3 (1, 0.5f, 0));
		}
		// Only the anchor's x and y shift the result; the depth passed above is dropped here.
		basicPoint.z = 0;
		
		position.x *= rate.x;
		position.y *= rate.y;
		
		position += basicPoint;
		if (parentTransform != null) {
			position += parentTransform.position;
		}
		thisTransform.position = camera.WorldToViewportPoint (position);
	}
}
