/*
 * Drives the level selection screen. Start reads iChapterIndex from the window data on top of
 * WindowManager, and ChangeChapter fans it out to the background, decoration, level frames and
 * star score, then sets the chapter title key. LoadLevel builds loading-window data for the chosen
 * level of the current chapter.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	public GameObject backgroundDeco;

	public int currentChapter = 1;

	public GameObject frame;

	public GameObject starScore;

	public GameObject chapterTitle;

	public void Start()
	{
		WindowData windowData = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
		this.ChangeChapter((int)windowData.GetValue("iChapterIndex"));
	}

	public void ChangeChapter(int chapter)
	{
		this.currentChapter = chapter;
		GameObject.FindGameObjectWithTag("Background").SendMessage("ChangeChapter", chapter);
		AudioManager.instance.PlayBGM("main");
		this.backgroundDeco.SendMessage("ChangeChapter", chapter);
		this.frame.BroadcastMessage("ChangeChapter", chapter);
		this.starScore.SendMessage("ChangeChapter", chapter);
		this.chapterTitle.SendMessage("SetKey", "chapter_" + chapter.ToString("D2") + "_title");
	}

	public void LoadLevel(int levelIndex)
	{
		WindowData windowData = new WindowData("Temp_Loading");
		windowData.Add("sMapPath", LevelData.GetLevelSigniture(this.currentChapter, levelIndex));
		windowData.Add("iChapterIndex", this.currentChapter);
		windowData.Add("iLevelIndex", levelIndex);
		// For level 1 the loading data is pushed to WindowManager and the Story window is loaded
		// instead; other levels load the loading window directly.
		if (levelIndex == 1)
		{
			WindowData storyData = new WindowData("Story");
			storyData.Add("iChapter", this.currentChapter);
			GameObject.FindGameObjectWithTag("WindowManager").SendMessage("Push", windowData);
			GameObject.FindGameObjectWithTag("WindowManager").SendMessage("LoadLevel", storyData);
		}
		else
		{
			GameObject.FindGameObjectWithTag("WindowManager").SendMessage("LoadLevel", windowData);
		}
	}
}
