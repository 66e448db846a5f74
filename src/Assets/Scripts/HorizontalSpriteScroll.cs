/*
 * Drags this object horizontally with the mouse. On release, it eases the object until the sprite
 * tagged "Chapter Sprite" nearest to world x 0 reaches the center.
 */
using UnityEngine;

public class HorizontalSpriteScroll : PausibleBehaviour {
	
	GameObject[] aSprite;
	float[] spritesCenterX;
	float velocityX;
	float lastX;
	Vector3 lastMousePos;
	bool isMouseDown;
	float diffX;
	public float friction = 1;
	float velocity;
	public float accel;
	
	// Use this for initialization
	void Start () {
		aSprite = GameObject.FindGameObjectsWithTag("Chapter Sprite");
		spritesCenterX = new float[aSprite.Length];
	}
	
	protected override void PausibleUpdate () {
		int width = Screen.width;
		int height = Screen.height;
		
		int centX = width/2;
		int centY = height/2;
		
		if(Input.GetMouseButtonDown(0)){
			isMouseDown = true;
			lastX = Input.mousePosition.x;
			
		}else if(Input.GetMouseButtonUp(0)){
			isMouseDown = false;
			// 중앙에서 가장 가까운 곳까지 이동하기 위한 기준값
			for(int i = 0; i < aSprite.Length; i++){
				int index = aSprite.Length-i-1;
				spritesCenterX[i] = aSprite[index].transform.position.x;
			}
			
			diffX = 0;
			float closeFromCenter = float.MaxValue;
			for(int i = 0; i < spritesCenterX.Length; i++){
				// Picks the sprite with the smallest absolute x; diffX is the offset that would
				// bring it to x 0.
				float absolute = Mathf.Abs(spritesCenterX[i]);
				if(closeFromCenter > absolute){
					closeFromCenter = absolute;
					diffX = -spritesCenterX[i];
					velocity = 0;
				}
			}
		}
		
		if(isMouseDown){
			float distance = Input.mousePosition.x - lastX;
			// Converts the pixel delta to a fraction of the screen width. For example, 100 px on a
			// 1000 px screen moves 0.1 units.
			Vector3 move = Camera.main.ScreenToViewportPoint(new Vector3(distance, 0, 0));
			
			transform.Translate(move.x, 0, 0);
			lastX = Input.mousePosition.x;
			velocityX = move.x;
		}else if(diffX != 0){
			// A spring-like approach: with diffX 1, accel 0.1 and friction 1, the first frames
			// move 0.1 and then 0.19. Motion stops only when diffX is exactly 0.
			velocity += diffX * accel;
			velocity *= friction;
			transform.Translate(velocity, 0, 0);
			
			diffX -= velocity;
		}
	}
}
