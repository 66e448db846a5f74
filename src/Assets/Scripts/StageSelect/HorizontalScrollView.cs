/*
 * Horizontal chapter carousel: a press raycasts for a chapter, a drag past dragLimitX moves the
 * strip and cancels the press, and release either clicks the chapter or starts a spring that
 * centres the nearest chapter at x = 0. Chapters grow as they near the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorizontalScrollView : MonoBehaviour {

	private bool isDrag = false;
	
	public List<GameObject> chapters = new List<GameObject>();
	
	private GameObject hitChapter;
	
	public float maxSize= 0.7f;
	public float minSize = 0.5f;	
	
	public float dragLimitX;
	public float mainBoundX = 1.3f;
	
	public float accel = 1f;
	public float elastic = 0.01f;
	public float friction = 0.9f;
	
	Vector3 mouseDownPos = Vector3.zero;
	Vector3 prePos = Vector3.zero;
	
	public Bounds renderingBounds;
	
	float diffX;
	float velocity;
	
	
	void Awake(){
		
	}
	
	
	
	private void jyOnMouseDown(Vector3 pos){
		
		mouseDownPos = pos;
		prePos = mouseDownPos;
		
		isDrag = false;
		
		Ray ray = new Ray(mouseDownPos, new Vector3(0f,0,1f));
		RaycastHit hit;
		hit = new RaycastHit();
		if(Physics.Raycast(ray, out hit, float.PositiveInfinity, 2048)){
			hitChapter = hit.collider.gameObject;
			hitChapter.SendMessage("OnMouseDown");
		}else{
			hitChapter = null;
		}
	}
	
	private void jyOnMouseDrag(Vector3 pos){
		
		Vector3 dragAmount = (pos - prePos);
		// Until a drag starts, prePos stays at the press point, so the threshold measures total x
		// movement since the press; afterwards each call moves by the change since the previous
		// call.
		if(!isDrag){
			if(Mathf.Abs(dragAmount.x) > dragLimitX){
				isDrag = true;
				if(hitChapter != null){
					hitChapter.SendMessage("OnMouseOut");
					hitChapter = null;
				}
			}
		}else{
			prePos = pos;
			
			Vector3 pre = this.transform.position;
			this.transform.Translate(dragAmount.x * accel,0,0);
			invalidate();
			
			
			float minAbs = float.MaxValue;
			int chapterIndex = 1;
			foreach(GameObject chapter in chapters){
				if(Mathf.Abs(chapter.transform.position.x) < minAbs){
					minAbs = Mathf.Abs(chapter.transform.position.x);
					chapterIndex = chapter.GetComponent<ChapterFrame>().currentChapter;
				}
				// Sent once per chapter with the closest found so far, so the last message carries
				// the chapter nearest x = 0.
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("ChangeChapter", chapterIndex);
			}
			
		}
	}
	
	private void jyOnMouseUp(){
		if(!isDrag && hitChapter != null){
			hitChapter.SendMessage("OnMouseClick");
		}else{
			if(isDrag){
				
				diffX = 0f;
				float minAbs = float.MaxValue;
				
				foreach(GameObject chapter in chapters){
					float abs = Mathf.Abs(chapter.transform.position.x);
					if(minAbs > abs){
						minAbs = abs;
						// diffX becomes the offset that would bring the nearest chapter to x = 0.
						diffX = -chapter.transform.position.x;
					}
				}
				
			}
		}
		
		isDrag = false;
		hitChapter = null;
	}
	
	// Update is called once per frame
	void Update () {
		// Damped spring: with diffX 1, elastic 0.01 and friction 0.9 the first frame moves 0.01,
		// leaving diffX 0.99 and velocity 0.009; it keeps running until diffX is exactly zero.
		if(diffX != 0f){
			velocity += diffX * elastic;
			transform.Translate(velocity,0f,0f);
			diffX -= velocity; 
			velocity *= friction;
			
			invalidate();
		}
	}
	
	void invalidate(){
		foreach(GameObject chapter in chapters){
			resizeView(chapter);
		}
	}
	
	void resizeView(GameObject chapter){
		float abs = Mathf.Abs(chapter.transform.position.x); 
		if(abs < mainBoundX){
			// Linear scale from minSize at mainBoundX to maxSize at the centre: at x = 0.65 with
			// the defaults, 0.5 x 0.2 + 0.5 = 0.6.
			float ratio = ((mainBoundX - abs) / mainBoundX) * (maxSize - minSize) + minSize;
			chapter.transform.localScale = new Vector3(ratio, ratio, 1f);
		}else{
			chapter.transform.localScale = new Vector3(minSize, minSize, 1f);
		}
		
	}
}
