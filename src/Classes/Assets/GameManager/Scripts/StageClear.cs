/*
 * Fills the clear popup from the contents array (time at index 0, chapter at 4, level at 5, score
 * bands at 6), lights the earned stars, keeps the level's best time and highest star count, and
 * opens the next level. LoadNextLevel uses the next chapter and level stored by ShowContents, so
 * it must come after it.
 */
using UnityEngine;
using System.Collections.Generic;

// 스테이지 클리어 팝업: GameManager.ShowSuccess의 ShowContents를 받아 시간과 별을 보여주고 기록을 저장한다
// 점수 구간(scoreGapList): (별 개수, 초) - 그 시간 안에 깨면 그 별 개수, 아니면 별 1개
public class StageClear : MonoBehaviour {
	
	public GUIText timeText;
	public ClearStar[] stars;
	
	int nextChapter;
	int nextLevel;
	
	void ShowContents(object[] contents){
		int time = (int)contents[0];
		int chapter = (int)contents[4];
		int level = (int)contents[5];
		List<Vector2> scoreGapList = (List<Vector2>)contents[6];
		
		timeText.text = Utils.TimeToString(time);
		
		int score = 1;
		foreach(Vector2 gap in scoreGapList){
			// Time is compared with gap.y * 100, so with bands (3, 30) and (2, 60), a time of 2500
			// gives 3 stars, 5000 gives 2 and 7000 keeps 1.
			if(time <= gap.y * 100 && score < (int)gap.x){
				score = (int)gap.x;
			}
		}
		for(int i = 0; i < stars.Length; i++){
			stars[i].SendMessage("ShowStar", i < score);
		}
		
		string signiture = LevelData.GetLevelSigniture(chapter, level);
		int bestTime = PreferencesManager.GetBestTime(signiture);
		// A negative stored best time means the level has none yet.
		if(bestTime < 0 || time < bestTime){
			PreferencesManager.SetBestTime(signiture, time);
		}
		if(PreferencesManager.GetLevelScore(signiture) < score){
			PreferencesManager.SetLevelScore(signiture, score);
		}
		
		nextChapter = LevelData.GetNextChapter(chapter, level);
		nextLevel = LevelData.GetNextLevel(chapter, level);
		string nextSigniture = LevelData.GetLevelSigniture(nextChapter, nextLevel);
		// A score below 0 marks the next level as locked, and 0 opens it without stars.
		if(PreferencesManager.GetLevelScore(nextSigniture) < 0){
			PreferencesManager.SetLevelScore(nextSigniture, 0);
		}
	}
	
	void LoadNextLevel(){
		WindowManager wm = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
		wm.RemoveBehind("LevelSelection");
		
		WindowData windowData = new WindowData("Temp_Loading");
		windowData.Add("sMapPath", LevelData.GetLevelSigniture(nextChapter, nextLevel));
		windowData.Add("iChapterIndex", nextChapter);
		windowData.Add("iLevelIndex", nextLevel);
		wm.LoadLevel(windowData);
	}
}
