using UnityEngine;

// Puts its GUITexture on the screen at a point of the board, sized by scale, as GUITextToObject does for texts.
[ExecuteInEditMode]
public class GUITextureToObject : MonoBehaviour {
	public Vector3 position = Vector3.zero;
	
	public float scale = 1f;
	
	public enum BasePosition {
		CENTER,
		LEFT,
	};
	
	public BasePosition basePosition;
	
	void Start () {
		Invalidate ();
	}
	
	void Invalidate () {
		InvalidateSize ();
		InvalidatePosition ();
	}
	
	// Movement moves a tutorial in board coordinates.
	void OnTranslate (Vector3 pos) {
		position.x = pos.x;
		position.y = pos.y;
		InvalidatePosition ();
	}
	
	// The texture's size at this screen height, centered on the point (LEFT: its left side on the point).
	private void InvalidateSize () {
		Texture texture = guiTexture.texture;
		float rate = DeviceConfig.GetHightRatio (Screen.height) * scale;
		float width = texture.width * rate;
		float height = texture.height * rate;
		float x = (basePosition == BasePosition.LEFT) ? 0 : -width / 2;
		guiTexture.pixelInset = new Rect (x, -height / 2, width, height);
	}
	
	// The board's camera turns the point into the screen's viewport; LEFT counts x from the screen's left side.
	private void InvalidatePosition () {
		Camera camera = Camera.main;
		Vector3 point = new Vector3 (position.x, position.y, 0);
		if (basePosition == BasePosition.LEFT) {
			point.x += camera.ViewportToWorldPoint (new Vector3 (0, 0.5f, 0)).x;
		}
		Vector3 viewportPoint = camera.WorldToViewportPoint (point);
		transform.position = new Vector3 (viewportPoint.x, viewportPoint.y, transform.position.z);
	}
}
