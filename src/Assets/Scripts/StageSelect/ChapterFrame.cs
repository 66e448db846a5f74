using UnityEngine;

public class ChapterFrame : MonoBehaviour {
	
	public int currentChapter = 1;
	
	// HorizontalScrollView sends it when the chapter is clicked without a drag.
	void OnMouseClick(){
		WindowData windowData = new WindowData("LevelSelection");
		windowData.Add("iChapterIndex", currentChapter);
		GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().LoadLevel(windowData);
	}
}
