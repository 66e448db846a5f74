/*
 * On click, opens a yes/no dialog whose answers call OnYes or OnNo on this object; a yes answer
 * wipes saved progress.
 */
using UnityEngine;

public class OnMouseClick_ResetGame : MonoBehaviour 
{
	public GameObject dialogPrefab;
	
	public string msgKey = string.Empty;
	
	private void OnMouseClick()
	{
		GameObject obj = (GameObject)Instantiate(dialogPrefab);
		
		Dialog_YesNo dialog = obj.GetComponent<Dialog_YesNo>();
		dialog.localText = msgKey;
		dialog.receiver = gameObject;
		dialog.yesFunctionName = "OnYes";
		dialog.noFunctionName = "OnNo";
		obj.SetActiveRecursively(true);

		
		
	}
	
	/// <summary>
	/// Stores -1 as score and best time for chapters 1–5 with levels 1–20 each, 100 signatures in
	/// all. It then zeroes sunlight and its state and sets the last played chapter back to 1.
	/// </summary>
	private void OnYes()
	{
		// reset total game ...
		
		for(int chapterNum = 1; chapterNum <= 5; chapterNum++)
		{
			for(int levelNum= 1; levelNum <= 20; levelNum++)
			{
				string levelSigniture = LevelData.GetLevelSigniture(chapterNum, levelNum);
				
				PreferencesManager.SetLevelScore(levelSigniture, -1);
				PreferencesManager.SetBestTime(levelSigniture, -1);
			}
		}
		
		PreferencesManager.SetSunlight(0);
		PreferencesManager.SetSunlightState(0);
		
		PreferencesManager.SetLastPlayChapter(1);
		
		
	}
	
	private void OnNo()
	{
	}
} // end of class
