using UnityEngine;

public class CustomAnimation : MonoBehaviour {

	bool onStart = false;

	// Update is called once per frame
	void Update () {
		if (!onStart) {
			return;
		}
	}

	void init() {

	}
}
