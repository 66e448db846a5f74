// Settings (music, effects, language, reset, the test settings), through the player's scene "Setting".
using UnityEngine;
using Xunit;

public class SettingTests
{
	/// <summary>
	/// A new Play per test empties the PlayerPrefs file, so no setting carries over between tests.
	/// </summary>
	readonly Play play = new Play();

	Play Setting()
	{
		// One frame after the player starts, the scene "Setting" is loaded directly, without the
		// menu clicks.
		play.player.Start();
		Engine.Frame();
		Application.LoadLevel("Setting");
		play.Until("scene Setting");
		play.player.Wait(0.5f);
		return play;
	}

	// A new run of the app on the same PlayerPrefs file.
	void Restart()
	{
		// Reload reads the same PlayerPrefs file again, as a new run would; the output is cleared
		// so sound lines from the last run cannot satisfy the checks after it.
		PlayerPrefs.Reload();
		play.output.GetStringBuilder().Clear();
		play.StartAt("MainMenu");
	}

	[Fact]
	public void SoundAndLanguageSetInTheMenuStayInTheNextRun()
	{
		play.StartAt("MainMenu");
		play.player.Wait(1f);
		Assert.Contains("sound play main", play.output.ToString());
		play.Click("Setting");
		play.Until("scene Setting");
		play.player.Wait(0.5f);
		Assert.Contains("\"Music On\"", play.Line("BGMText"));
		Assert.Null(play.Line("BGMOff"));

		play.Click("BGM");
		play.Click("Effect");
		play.Click("Language");
		// Music stops at once when the BGM button is clicked, not on leaving the settings.
		Assert.Contains("sound stop main", play.output.ToString());
		Assert.NotNull(play.Line("BGMOff"));
		Assert.NotNull(play.Line("EffectOff"));
		foreach (string korean in new[] { "설정", "배경음 꺼짐", "효과음 꺼짐", "언어: 한국어", "게임 초기화", "테스트 설정", "모든 스테이지 열기", "리뷰 초기화" })
			Assert.Contains("\"" + korean + "\"", play.Screen());
		// After switching language no "Music" text is left anywhere on the screen.
		Assert.DoesNotContain("Music", play.Screen());
		play.Click("Back");
		play.Until("scene MainMenu");

		Restart();
		play.player.Wait(1f);
		// The next run starts with music off, so the setting was saved.
		Assert.DoesNotContain("sound play main", play.output.ToString());
		play.Level(1, 1);
		Assert.DoesNotContain("sound play count", play.output.ToString());	// the count-down's effect
		Restart();
		play.Click("Setting");
		play.Until("scene Setting");
		play.player.Wait(0.5f);
		Assert.Contains("\"배경음 꺼짐\"", play.Line("BGMText"));
		Assert.Contains("\"효과음 꺼짐\"", play.Line("EffectText"));

		// Clicking all three again turns music and effects on and the language back to English.
		play.Click("BGM");
		play.Click("Effect");
		play.Click("Language");
		Assert.Contains("sound play main", play.output.ToString());
		Assert.Contains("\"Music On\"", play.Line("BGMText"));
		Assert.Contains("\"Language: English\"", play.Line("LanguageText"));
		Assert.Equal("English", PreferencesManager.GetLanguage());
		play.Level(1, 1);
		Assert.Contains("sound play count", play.output.ToString());
		play.NoErrors();
	}

	/// <summary>
	/// Sets progress of each kind Reset should clear: two scores, a best time, sunlight and its
	/// state.
	/// </summary>
	static void SetProgress()
	{
		PreferencesManager.SetLevelScore("c1_2", 3);
		PreferencesManager.SetLevelScore("c4_20", 2);
		PreferencesManager.SetBestTime("c1_2", 42);
		PreferencesManager.SetSunlight(120);
		PreferencesManager.SetSunlightState(2);
	}

	[Fact]
	public void ResetAsksAndOnlyYesClearsTheProgress()
	{
		Setting();
		SetProgress();
		play.Click("Reset");
		Assert.Contains("Reset all progress?", play.Line("Text"));
		play.Click("No");
		play.player.Wait(0.5f);
		Assert.Null(play.Line("Text"));
		Assert.Equal(3, PreferencesManager.GetLevelScore("c1_2"));
		Assert.Equal(42, PreferencesManager.GetBestTime("c1_2"));
		Assert.Equal(120, PreferencesManager.GetSunlight());

		play.Click("Reset");
		play.Click("Yes");
		play.player.Wait(0.5f);
		Assert.Null(play.Line("Text"));
		// After Yes, scores read -1 except c1_1 at 0, the best time reads -1, and sunlight and its
		// state read 0.
		Assert.Equal(-1, PreferencesManager.GetLevelScore("c1_2"));
		Assert.Equal(-1, PreferencesManager.GetLevelScore("c4_20"));
		Assert.Equal(0, PreferencesManager.GetLevelScore("c1_1"));
		Assert.Equal(-1, PreferencesManager.GetBestTime("c1_2"));
		Assert.Equal(0, PreferencesManager.GetSunlight());
		Assert.Equal(0, PreferencesManager.GetSunlightState());
		Assert.Contains("[stage_01_bubble]", LevelSelection(1, "Level01"));
		Assert.Contains("[stage_01_bubble_lock]", play.Line("Level02"));
		play.NoErrors();
	}

	// The level selection of a chapter, as the chapter strip opens it; the line of one level.
	string LevelSelection(int chapter, string level)
	{
		// Opens a chapter's level selection through the WindowManager, as the chapter strip does.
		WindowData data = new WindowData("LevelSelection");
		data.Add("iChapterIndex", chapter);
		GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().LoadLevel(data);
		play.Until("scene LevelSelection");
		play.player.Wait(0.5f);
		return play.Line(level);
	}

	[Fact]
	public void TestSettingsOpenEveryLevelAndResetTheReview()
	{
		Setting();
		PreferencesManager.SetReview(true);
		PreferencesManager.SetReviewConfirm("3", true);
		// ResetReview clears the review flag and each review confirmation set before it.
		play.Click("ResetReview");
		Assert.False(PreferencesManager.GetReview());
		Assert.False(PreferencesManager.GetReviewConfirm("3"));

		play.Click("OpenAllStage");
		// OpenAllStage opens even the last level of chapter 5, which shows its open bubble.
		Assert.Equal(0, PreferencesManager.GetLevelScore("c5_20"));
		Assert.Contains("[stage_05_bubble]", LevelSelection(5, "Level20"));
		play.NoErrors();
	}
}
