/*
 * Shows the chapter and level as "chapter-level" in the pause title. When CompleteHide runs, it
 * clears the panel's invalidate flags and tells GameManager to resume.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public GUIText titleText;
	Animation animation;
	
	void Awake()
	{		
		animation = gameObject.GetComponent<Animation>();
	}
	
	void Start()
	{
		WindowData window = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
		// The stored values must be boxed ints for these casts to succeed.
		int level = (int)window.GetValue("iChapterIndex");
		int stage = (int)window.GetValue("iLevelIndex");
		
		titleText.text = level + "-" + stage;
	}
	
	void CompleteHide()
	{
		gameObject.BroadcastMessage("SetInvalidate",false);
		GameObject.FindGameObjectWithTag("GameManager").SendMessage("OnPauseClose");
	}
	void ShowPauseNoAni()
	{
	
	}
}
