using UnityEngine;

public class ChapterFrame : MonoBehaviour {
	
	public int currentChapter = 1;
	
	public GameObject effect;
	
	// HorizontalScrollView sends OnMouseDown when a touch lands on the chapter, OnMouseOut when the touch turns into a drag.
	void OnMouseDown(){
		effect.SetActiveRecursively(true);
	}
	
	void OnMouseOut(){
		effect.SetActiveRecursively(false);
	}
	
	// HorizontalScrollView sends it when the chapter is clicked without a drag.
	void OnMouseClick(){
		effect.SetActiveRecursively(false);
		WindowData windowData = new WindowData("LevelSelection");
		windowData.Add("iChapterIndex", currentChapter);
		GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().LoadLevel(windowData);
	}
}
