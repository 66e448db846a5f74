using UnityEngine;

// A tutorial image on the board: shown from appearTimeRate to disappearTimeRate seconds of play (-1: stays).
public class Tutorial : PausibleBehaviour {
	
	public float appearTimeRate = 0;
	public float disappearTimeRate = -1;
	
	private float timeSum = 0;
	
	void Start(){
		invalidateVisible();
	}
	
	protected override void PausibleUpdate(){
		timeSum += Time.deltaTime;
		invalidateVisible();
	}
	
	void invalidateVisible(){
		bool isShow = timeSum >= appearTimeRate && (disappearTimeRate < 0 || timeSum < disappearTimeRate);
		guiTexture.enabled = isShow;
	}
	
	void TranslatePositionZ(float z){
		transform.position += new Vector3(0, 0, z);
	}
}
