/*
 * Scales the object's x by the screen's height-to-width ratio so text keeps its shape. Example:
 * scale 1 on a 1280x720 screen gives x 0.5625 and y 1. It recomputes every frame in the editor,
 * and only at Start in a player.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUITextSize : MonoBehaviour {

	
	
	public float _scale = 1.0f;
	
	public float scale {
		
		get {
			return _scale;
		}
		
		set {
			_scale = value;
		}
	}
	
	void Start () {
		DoResizing ();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Application.isEditor) {
			DoResizing ();
		}
	}

	
	private void DoResizing() {
		float defaultScreenRatio = (float)Screen.height / (float)Screen.width;
		
		transform.localScale = new Vector3(_scale * defaultScreenRatio, _scale, 1);
	}

	private void SetScale( float scale ) {
		this.scale = scale;
		DoResizing ();
	}
}
