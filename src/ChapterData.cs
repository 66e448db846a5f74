/*
 * Holds a chapter number that can persist across scene loads.
 */
using UnityEngine;

public class ChapterData : MonoBehaviour {

	public int chapter;

	public void RetainObject() {
		// Unity keeps this component's whole GameObject alive.
		DontDestroyOnLoad(this);
	}
}
