/*
 * Once Init is called, moves the object at a constant speed in the direction of angle.z plus 90
 * degrees, while the game is not paused.
 */
using UnityEngine;

public class Bullet : PausibleBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	protected override void PausibleUpdate () {
		if(onStartBullet){
			
			float deltaTime = Time.deltaTime;
			Vector3 pos = transform.position;
			transform.position = new Vector3(pos.x + deltaX * deltaTime, pos.y + deltaY * deltaTime, pos.z);
			
			pos = transform.position;
			pos = Camera.main.WorldToViewportPoint(pos);
		}
	}
	
	bool onStartBullet = false;
	float deltaX, deltaY;
	public void Init(Vector3 angle, float velocity){
		// For example, angle.z 0 gives 90 degrees, so the bullet moves along +y at velocity units
		// per second.
		float cosf = Mathf.Cos((angle.z + 90)/180 * Mathf.PI);
		float sinf = Mathf.Sin((angle.z + 90)/180 * Mathf.PI);
		deltaX = velocity * cosf;
		deltaY = velocity * sinf;
		onStartBullet = true;
	}
}
