using UnityEngine;

// 햇빛 개수 표시 (GUIText): Invalidate는 저장된 햇빛을 보여주고, ShowContinueNumber는 새 개수까지 세어 올라간다
public class SunlightLabel : MonoBehaviour {
	public float countTime = 1f;
	
	float number;
	int target;
	float speed;
	
	void Start () {
		Invalidate ();
	}
	
	void Update () {
		if (number < target) {
			number = Mathf.Min (number + speed * Time.deltaTime, target);
			guiText.text = ((int)number).ToString ();
		}
	}
	
	void Invalidate () {
		target = PreferencesManager.GetSunlight ();
		number = target;
		guiText.text = target.ToString ();
	}
	
	void ShowContinueNumber (int sunlight) {
		target = sunlight;
		speed = (target - number) / countTime;
	}
}
