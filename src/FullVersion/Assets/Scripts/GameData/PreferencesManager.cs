/*
 * Static wrapper over PlayerPrefs for saved progress and settings. Most keys are GetPrefix() plus
 * a name and an optional suffix such as a chapter or level signature, so this build's data sits
 * under "Full_" keys; Language alone has no prefix. Booleans are stored as 1 or 0, and most
 * setters call PlayerPrefs.Save right away.
 */
using UnityEngine;

public class PreferencesManager
{
	public static bool GetReviewConfirm(string postFix)
	{
		// Any stored value above 0 reads as true; a missing key reads as false.
		return (PlayerPrefs.GetInt(GetPrefix() + "ReviewConfirm_" + postFix, 0) > 0)? true:false;
	}
	
	public static void SetReviewConfirm(string postFix, bool isReview)	
	{
		PlayerPrefs.SetInt(GetPrefix() + "ReviewConfirm_" + postFix, isReview?1:0);
		PlayerPrefs.Save();
	}
	
	public static bool GetReview()
	{
		return (PlayerPrefs.GetInt(GetPrefix() + "Review_", 0) > 0)? true:false;
	}
	
	public static void SetReview(bool isReview)	
	{
		PlayerPrefs.SetInt(GetPrefix() + "Review_", isReview?1:0);
		PlayerPrefs.Save();
	}
	
	public static int GetLastPlayChapter()
	{
		// Defaults to chapter 1 when nothing has been saved.
		return PlayerPrefs.GetInt(GetPrefix() + "LastPlayChapter", 1);
	}
	
	public static void SetLastPlayChapter(int chapter)
	{
		PlayerPrefs.SetInt(GetPrefix() + "LastPlayChapter", chapter);
		PlayerPrefs.Save();
	}
	
	public static int GetSunlight()
	{
		return PlayerPrefs.GetInt(GetPrefix() + "Sunlight", 0);
	}
	
	public static void SetSunlight(int sunlight)
	{
		PlayerPrefs.SetInt(GetPrefix() + "Sunlight", sunlight);		
		PlayerPrefs.Save();
	}
	
	public static string GetLanguage()
	{
		return PlayerPrefs.GetString("Language", string.Empty);		
	}
	
	public static void SetLanguage(string language)
	{
		PlayerPrefs.SetString("Language", language);
		PlayerPrefs.Save();
	}
	
	public static int GetBestTime(string postFix)
	{
		// Returns -1 when no best time has been stored for this suffix.
		int returnVal = PlayerPrefs.GetInt(GetPrefix() + "BestTime_" + postFix, -1);

		return returnVal;
	}
	
	public static void SetBestTime(string postFix, int time)
	{
		PlayerPrefs.SetInt(GetPrefix() + "BestTime_" +  postFix, time);		
		PlayerPrefs.Save();
	}

	public static int GetLevelScore(string postFix)
	{
		int returnVal = PlayerPrefs.GetInt(GetPrefix() + "LevelScore_" + postFix, -1);
		
		// Level 1-1 reports 0 instead of -1 when no score is stored, so checks for a score of 0 or
		// more treat it as available from the start.
		if(LevelData.GetLevelSigniture(1, 1).Equals(postFix) && returnVal == -1)
		{
			return 0;
		}
		
		return returnVal;
	}

	public static void SetLevelScore(string postFix, int score)
	{
		PlayerPrefs.SetInt(GetPrefix() + "LevelScore_" +  postFix, score);		
		PlayerPrefs.Save();
	}
	
	public static int GetItemCount(int index)
	{
		return PlayerPrefs.GetInt(GetPrefix() + "ItemCount_" + index, 0);	
	}	
	
	public static void SetItemCount(int index, int count)
	{
		PlayerPrefs.SetInt(GetPrefix() + "ItemCount_" + index, count);
	}	
	
	public static bool GetBackgroundMusic()
	{
		// Defaults to 1, so audio is on until turned off; only a stored 1 counts as on.
		int res = PlayerPrefs.GetInt(GetPrefix() + "Audio_Background", 1);
		return (res == 1);
	}	
	
	public static void SetBackgroundMusic(bool isBackground)
	{
		PlayerPrefs.SetInt(GetPrefix() + "Audio_Background", isBackground?1:0);
		PlayerPrefs.Save();
	}	
	
	public static bool GetSoundEffect()
	{
		int res = PlayerPrefs.GetInt(GetPrefix() + "Audio_Effect", 1);
		return (res == 1);
	}	
	
	public static void SetSoundEffect(bool isEffect)
	{
		PlayerPrefs.SetInt(GetPrefix() + "Audio_Effect", isEffect?1:0);
		PlayerPrefs.Save();
	}
	
	public static int GetSunlightState()
	{
		// 0 아직 안함, 1 50개 줌, 2 100개 줌
		return PlayerPrefs.GetInt(GetPrefix() + "Give_Sunlight", 0);	
	}	
	
	public static void SetSunlightState(int state)
	{
		PlayerPrefs.SetInt(GetPrefix() + "Give_Sunlight", state);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Shared key prefix for every setting except Language.
	/// </summary>
	public static string GetPrefix()
	{
		return "Full_";	
	}
}
