/*
 * Starts in-app purchase setup with the configured IDs. The helpers clear the review flags for
 * keys 1 to 5 and save score 0 for levels 1-20 of chapters 1-5, which opens them.
 */
using UnityEngine;

public class TempSetting : MonoBehaviour
{
	public string tstoreAppID;

	public string tsotreItemID;

	private void Start()
	{
		SunlightShop.InitIAPStaticCall(this.tstoreAppID, this.tsotreItemID);
	}

	private void ResetReview()
	{
		PreferencesManager.SetReview(false);
		for (int i = 1; i <= 5; i++)
		{
			PreferencesManager.SetReviewConfirm(i + string.Empty, false);
		}
	}

	private void OpenAllStage()
	{
		for (int i = 1; i <= 5; i++)
		{
			for (int j = 1; j <= 20; j++)
			{
				PreferencesManager.SetLevelScore(LevelData.GetLevelSigniture(i, j), 0);
			}
		}
	}
}
