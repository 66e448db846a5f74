/*
 * Turns mouse callbacks into press, leave and click messages around one flag. OnMouseDown sets
 * isPressed, and OnMouseDrag clears it once the pointer is off. OnMouseUp clicks only if the flag
 * is still set and the pointer is over, then clears it.
 */
using UnityEngine;

// 버튼: 눌렀을 때 OnMousePressed, 손가락이 벗어나면 OnMouseOut, 버튼 위에서 떼면 OnMouseClick
public class TouchButton : MonoBehaviour {
	
	public GameObject receiver;	//지정되면 OnMouseClick(이 버튼)을 받는다 (Dialog의 OK, Yes, No)
	
	private bool isPressed;
	
	void OnMouseDown(){
		isPressed = true;
		gameObject.SendMessage("OnMousePressed", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnMouseDrag(){
		// Leaving ends the press, so coming back over the button before release gives no click.
		if(isPressed && !isOver()){
			isPressed = false;
			gameObject.SendMessage("OnMouseOut", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnMouseUp(){
		if(isPressed && isOver()){
			if(receiver != null){
				receiver.SendMessage("OnMouseClick", gameObject, SendMessageOptions.DontRequireReceiver);
			}else{
				gameObject.SendMessage("OnMouseClick", SendMessageOptions.DontRequireReceiver);
			}
		}
		isPressed = false;
	}
	
	private bool isOver(){
		Vector3 mousePos = Input.mousePosition;
		if(guiTexture != null) return guiTexture.HitTest(mousePos);
		if(guiText != null) return guiText.HitTest(mousePos);
		
		RaycastHit hit;
		return collider != null && collider.Raycast(Camera.main.ScreenPointToRay(mousePos), out hit, Mathf.Infinity);
	}
}
