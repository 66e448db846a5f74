/*
 * Mirror of the lower-left slider: moves the renderer toward the lower right by its bounds size
 * and back over duration seconds, sending "OnRightComplete" to the optional receiver on arrival.
 * Start computes the ends, PlayRightBottom sets the speed and snaps to the start, and Update steps
 * until either axis arrives.
 */
using UnityEngine;

public class RightBottom : MonoBehaviour {
	
	private bool _onStart; 
	public bool onStart;
	
	public enum Direction{
		FORWARD, 
		BACKWARD
	}
	public Direction direction; 
	
	public GameObject receiver;
	
	private float moveXPerSec;
	private float moveYPerSec;
	
	public float duration = 0.5f;
	
	Vector3 initPos = Vector3.zero;
	Vector3 lastPos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		Vector3 textureSize = renderer.bounds.size;
		
		initPos = transform.position;
		// Example: bounds of 2 x 1 at (0, 0) put the end at (2, -1); with duration 0.5 the forward
		// speed is (4, -2) per second.
		lastPos.x = initPos.x + textureSize.x;
		lastPos.y = initPos.y - textureSize.y;
		lastPos.z = initPos.z;
		
		if(onStart){
			PlayRightBottom();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!_onStart){
			return;
		}
		
		if(direction == Direction.FORWARD){
			translateForward();
		}else if(direction == Direction.BACKWARD){
			translateBackward();
		}else{
			_onStart = false;
			if(receiver != null){
				receiver.SendMessage("OnRightComplete");
			}
		}
		
	}
	
	public void PlayForward(){
		direction = Direction.FORWARD;
		PlayRightBottom();
	}
	
	public void PlayBackward(){
		direction = Direction.BACKWARD;
		PlayRightBottom();
	}
	
	public void PlayRightBottom(){
		// Ignored while a slide runs, so a reverse request mid-slide is dropped rather than
		// queued.
		if(_onStart){ 
			return;
		}
		
		if(direction == Direction.FORWARD){
			moveXPerSec = (lastPos.x - initPos.x)/duration;
			moveYPerSec = (lastPos.y - initPos.y)/duration;
			transform.position = initPos;
		}else{
			moveXPerSec = (initPos.x - lastPos.x)/duration;
			moveYPerSec = (initPos.y - lastPos.y)/duration;
			transform.position = lastPos;
		}
		
		_onStart = true;
		renderer.enabled = true;
	}
	
	private void translateForward(){
		Vector3 pos = transform.position;
		float moveX = 0f;
		float moveY = 0f;
		
		// Clamping the step to the remaining gap makes the final frame land exactly on the target,
		// which the equality test in translate depends on.
		if(Mathf.Abs(moveXPerSec * Time.deltaTime) >= Mathf.Abs(lastPos.x - pos.x)){
			moveX = (lastPos.x - pos.x);
		}else{
			moveX = moveXPerSec * Time.deltaTime;
		}
		
		if(Mathf.Abs(moveYPerSec * Time.deltaTime) >= Mathf.Abs(lastPos.y - pos.y)){
			moveY = (lastPos.y - pos.y);
		}else{
			moveY = moveYPerSec * Time.deltaTime;
		}
		
		if(translate(pos, moveX, moveY, lastPos)){
			_onStart = false;
			if(receiver != null){
				receiver.SendMessage("OnRightComplete");
			}
		}
		
		
	}
	
	private void translateBackward(){
	
		Vector3 pos = transform.position;
		float moveX = 0f;
		float moveY = 0f;
		
		if(Mathf.Abs(moveXPerSec * Time.deltaTime) >= Mathf.Abs(initPos.x - pos.x)){
			moveX = (initPos.x - pos.x);
		}else{
			moveX = moveXPerSec * Time.deltaTime;
		}
		
		if(Mathf.Abs(moveYPerSec * Time.deltaTime) >= Mathf.Abs(initPos.y - pos.y)){
			moveY = (initPos.y - pos.y);
		}else{
			moveY = moveYPerSec * Time.deltaTime;
		}
		
		if(translate(pos, moveX, moveY, initPos)){
			_onStart = false;
			if(receiver != null){
				receiver.SendMessage("OnRightComplete");
			}
		}
	}
	
	/// <summary>
	/// Translate works in local axes while the targets are world coordinates; they agree only for
	/// an unrotated object.
	/// </summary>
	private bool translate(Vector3 pos, float moveX, float moveY, Vector3 objectivePos){
		transform.Translate(moveX, moveY, 0f);
		pos = transform.position;
		if(pos.x == objectivePos.x || pos.y == objectivePos.y){
			return true;
		}
		
		return false;
	}
}
