/*
 * Turns the left mouse button into jy-prefixed messages. On press it picks the collider under the
 * touch in layerMask, or else the receiver. Each held frame it sends a drag to that pressed
 * object, plus exit and over when the object under the touch changes. On release it sends up and
 * exit, then clears both. PuaseInput stops all of this while set.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	
	public GameObject receiver;	//아무것도 터치되지 않았을 때 받는 오브젝트
	public int layerMask;		//터치를 받는 콜라이더의 레이어
	
	private bool isPause;
	private GameObject downObj;
	private GameObject overObj;
	
	void PuaseInput(bool isPause){
		this.isPause = isPause;
	}
	
	void Update () {
		if(isPause){
			return;
		}
		
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if(Input.GetMouseButtonDown(0)){
			// A press on a button or item leaves downObj null, so the following drag and up
			// messages reach no pressed object.
			if(isButtonTouched(Input.mousePosition)){
				return;
			}
			overObj = getTouchedObj(pos);
			downObj = overObj != null ? overObj : receiver;
			sendMessage(downObj, "jyOnMouseDown", pos);
		}else if(Input.GetMouseButton(0)){
			sendMessage(downObj, "jyOnMouseDrag", pos);
			
			GameObject obj = getTouchedObj(pos);
			if(obj != overObj){
				sendMessage(overObj, "jyOnMouseExit", pos);
				sendMessage(obj, "jyOnMouseOver", pos);
				overObj = obj;
			}
		}else if(Input.GetMouseButtonUp(0)){
			sendMessage(downObj, "jyOnMouseUp", pos);
			sendMessage(overObj, "jyOnMouseExit", pos);
			downObj = null;
			overObj = null;
		}
	}
	
	//버튼과 아이템 위의 터치는 보드로 보내지 않는다
	private bool isButtonTouched(Vector3 mousePos){
		foreach(GUIElement element in (GUIElement[])FindSceneObjectsOfType(typeof(GUIElement))){
			if(element.enabled && element.HitTest(mousePos) && (element.GetComponent<TouchButton>() != null || element.GetComponent<Item>() != null)){
				return true;
			}
		}
		return false;
	}
	
	private GameObject getTouchedObj(Vector3 pos){
		RaycastHit hit;
		// The ray starts at the touch's world point and runs along +z into the scene.
		if(Physics.Raycast(new Ray(pos, Vector3.forward), out hit, Mathf.Infinity, layerMask)){
			return hit.collider.gameObject;
		}
		return null;
	}
	
	private void sendMessage(GameObject obj, string msg, Vector3 pos){
		if(obj != null){
			obj.SendMessage(msg, pos, SendMessageOptions.DontRequireReceiver);
		}
	}
}
