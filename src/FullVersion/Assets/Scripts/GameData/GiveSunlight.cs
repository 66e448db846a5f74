/*
 * Grants one-time sunlight bonuses that are tracked by a stored state. State 0 grants 50 and moves
 * to 1. State 1 grants 100 and moves to 2 once chapter 3 level 1 has a stored score, since
 * GetLevelScore gives -1 until one is saved.
 */
using UnityEngine;

public class GiveSunlight : MonoBehaviour
{
	public GameObject okDialogPrefab;
	
	public string give50TextKey;
	public string give100TextKey;
	
	void Start()
	{
		CheckGIveSunlight();
	}
	
	public void CheckGIveSunlight()
	{
		int state = PreferencesManager.GetSunlightState();
		
		if(state == 0)
		{
			// The state is saved before granting, so each bonus is given at most once.
			PreferencesManager.SetSunlightState(1);
			GiveSunlightToUser(50, give50TextKey);
		}else if(state == 1)
		{
			if(PreferencesManager.GetLevelScore(LevelData.GetLevelSigniture(3, 1)) >= 0)// 3챕터 1레벨 클리어 했다면
			{
				PreferencesManager.SetSunlightState(2);
				GiveSunlightToUser(100, give100TextKey);
			}			
		}

	}
	
	/// <summary>
	/// Shows an OK dialog with the text key and adds the amount to the stored sunlight total.
	/// </summary>
	public void GiveSunlightToUser(int sunlight, string localText)
	{
		GameObject dlgGo = (GameObject)Instantiate(okDialogPrefab);
		Dialog_OK dialog = dlgGo.GetComponent<Dialog_OK>();
		dialog.localText = localText;
		dlgGo.SetActiveRecursively(true);
		
		PreferencesManager.SetSunlight( PreferencesManager.GetSunlight() + sunlight);
	}
}
