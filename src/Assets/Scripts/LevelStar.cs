/*
 * Shows a chapter's total stars, summed from the saved scores of levels 1 to 20; negative scores
 * are skipped.
 */
using UnityEngine;

public class LevelStar : MonoBehaviour
{
	public GUIText scoreText;

	public int chapter = 5;

	private void ChangeChapter(int chapter)
	{
		this.scoreText.text = this.GetStars(chapter).ToString();
	}

	private int GetStars(int chapter)
	{
		int stars = 0;
		for (int i = 1; i <= 20; i++)
		{
			int levelScore = PreferencesManager.GetLevelScore(LevelData.GetLevelSigniture(chapter, i));
			if (levelScore > 0)
			{
				stars += levelScore;
			}
		}
		return stars;
	}
}
