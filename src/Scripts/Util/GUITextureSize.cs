/*
 * Every frame, sets the GUITexture's pixel rectangle from the texture's size, scaled to the screen
 * height relative to DeviceConfig's target height. The anchors shift the rectangle so that the
 * chosen edge or middle sits on the transform's position. The texture is captured once in Awake,
 * so later texture swaps are not picked up.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUITextureSize : MonoBehaviour {

	public AnchorH anchorH;
	public AnchorV anchorV = AnchorV.BOTTOM;
	
	
	
	public float _scale = 1.0f;
	
	public float scale {
		
		get {
			return _scale;
		}
		
		set {
			if(_scale != value) {
				_scale = value;
			}
		}
	}
	
	private GUITexture guiTexture;
	private Texture texture;
	
	void Awake() {
		guiTexture = gameObject.GetComponent<GUITexture>();
		texture = guiTexture.texture;
	}
	
	// Update is called once per frame
	void  Update (){
		DoResizing();
	}
	
	
	private void DoResizing() {
		if(texture != null) {
			int screenHeight = Screen.height;
			
			int textureOrigHeight = texture.height;
			int targetHeight = DeviceConfig.GetHeight();
			// Example: a 200x100 texture, screen height 1080, target height 720 and a scale of 1
			// give a ratio of 1.5 and a 300x150 rectangle. With MIDDLE and CENTER, that is
			// Rect(-150, -75, 300, 150).
			float screenRatio = (float)screenHeight / targetHeight;
			int resizeWidth = (int)(texture.width * screenRatio * scale * transform.parent.localScale.x);
			// Height also uses the parent's x scale, so both sides grow by the same factor.
			int resizeHeight = (int)(texture.height * screenRatio * scale * transform.parent.localScale.x);
			
			int posX = 0;
			if(anchorH == AnchorH.RIGHT) {
				posX = -resizeWidth;
			}
			else if(anchorH == AnchorH.MIDDLE) {
				posX = -resizeWidth / 2;
			}
			
			int posY = 0;
			if(anchorV == AnchorV.TOP) {
				posY = -resizeHeight;
			}
			else if(anchorV == AnchorV.CENTER) {
				posY = -resizeHeight / 2;
			}
			
			guiTexture.pixelInset = new Rect(posX, posY, resizeWidth, resizeHeight);
		}
	}

	private void SetScale( float scale ) {
		this.scale = scale;
		DoResizing ();
	}

	public enum AnchorH {
		LEFT,
		MIDDLE,
		RIGHT
	}
	
	public enum AnchorV {
		TOP,
		CENTER,
		BOTTOM
	}
}
