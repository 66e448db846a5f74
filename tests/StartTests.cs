// The start, the menus, the chapter strip, level selection, loading, credits; and the rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	readonly Play play = new Play();

	/// <summary>
	/// Dismisses the first-visit gift first, so the chapter is opened with no dialog left over it.
	/// </summary>
	void Chapter(int chapter)
	{
		play.StartAt("MainMenu");
		play.player.Wait(0.5f);
		play.Click("OK");	// the first visit's sunlight gift
		play.Chapter(chapter);
	}

	[Fact]
	public void TitleTouchMainMenuFadeBackAndEscapeTwiceQuits()
	{
		play.StartAt("Title");
		Assert.Contains("\"Touch the screen\"", play.Line("TouchScreen"));
		play.player.Click(480f, 320f);
		play.player.Wait(0.2f);
		// The fade is still partly opaque 0.2 s after the touch; the main menu then loads within 1
		// s, and half a second later the fade is fully clear.
		Assert.True(play.Find("Fade").guiTexture.color.a > 0f);
		play.Until("scene MainMenu", 1f);
		play.player.Wait(0.5f);
		Assert.Equal(0f, play.Find("Fade").guiTexture.color.a);
		Assert.Contains("sound play main", play.output.ToString());

		play.Click("OK");
		play.Then(() => play.Click("Play"), "scene ChapterSelection");
		play.player.Wait(1f);
		play.Then(() => play.Click("Chapter1"), "scene LevelSelection");
		// Escape steps back one entry in the screen history, from level selection to chapter
		// selection.
		play.Then(() => play.player.Escape(), "scene ChapterSelection");
		play.player.Wait(1f);
		play.Then(() => play.Click("Chapter1"), "scene LevelSelection");
		Input.SetKey(KeyCode.Escape, true);	// held for a second, the back key still goes back once
		play.player.Wait(1f);
		Input.SetKey(KeyCode.Escape, false);
		play.player.Wait(1f);
		// The Chapter1 line still showing proves that the held key went back only once, to chapter
		// selection.
		Assert.NotNull(play.Line("Chapter1"));
		play.Then(() => play.Click("Back"), "scene MainMenu");
		play.player.Wait(1f);

		play.player.Escape();
		// On the main menu the first Escape only shows the toast; a second Escape while the toast
		// is up requests the quit.
		Assert.Contains("\"Press back again to quit\"", play.Line("ToastText"));
		Assert.False(Engine.quitRequested);
		play.player.Escape();
		Assert.True(Engine.quitRequested);
		play.NoErrors();
	}

	[Fact]
	public void TitleGoesOnByItselfAndTheToastPassesWithoutQuitting()
	{
		play.StartAt("Title");
		play.player.Escape();
		Assert.NotNull(play.Line("ToastText"));
		play.player.Wait(2.5f);
		// The toast lasts under 2.5 s; once it is gone, the next Escape shows it again instead of
		// quitting.
		Assert.Null(play.Line("ToastText"));
		play.player.Escape();
		Assert.False(Engine.quitRequested);
		// Without any touch, the title screen still moves to the main menu, within 6 s.
		play.Until("scene MainMenu", 6f);
		play.NoErrors();
	}

	[Fact]
	public void DragSnapsTheStripToAChapterAndAClickOpensIt()
	{
		// The 3 stars stored for c2_1 later appear as chapter 2's StarScore.
		PreferencesManager.SetLevelScore("c2_1", 3);
		play.StartAt("MainMenu");
		play.player.Wait(0.5f);
		play.Click("OK");
		play.Then(() => play.Click("Play"), "scene ChapterSelection");
		play.player.Wait(0.5f);
		Input.SetMouse(new Vector3(700f, 320f, 0f), true);	// held on chapter 2: its pressed look, gone once the touch drags
		// A single frame with the press held is enough to show the pressed look.
		Engine.Frame();
		Assert.Contains("\"[ Chapter 2 ]\"", play.Line("ChapterEffect"));
		play.player.Drag(700f, 320f, 450f, 320f);
		Assert.Null(play.Line("ChapterEffect"));
		play.player.Wait(3f);
		// The drag moves the strip 250 left, from 700 to 450; once it settles, chapter 2 snaps to
		// the screen centre (480, 320).
		Assert.StartsWith("Chapter2 (480, 320)", play.Line("Chapter2"));
		Assert.Contains("\"3\"", play.Line("StarScore"));
		play.Then(() => play.Click("Chapter2"), "scene LevelSelection");
		play.player.Wait(0.5f);
		Assert.Contains("\"Chapter 2\"", play.Line("ChapterTitle"));
		Assert.Contains("[stage_02_bubble]", play.Line("Level01"));
		play.NoErrors();
	}

	[Fact]
	public void LevelSelectionShowsOpenLockedStarsAndTheFirstLevelsStory()
	{
		Chapter(1);
		Assert.Contains("[stage_01_bubble]", play.Line("Level01"));
		Assert.Contains("\"1\"", play.Line("Label01"));
		Assert.Contains("[stage_01_bubble_lock]", play.Line("Level02"));
		Assert.Null(play.Line("Label02"));
		Assert.Null(play.Line("Star"));
		// On a fresh chapter 1, only level 1 is open and labelled, level 2 is locked with no
		// label, and no stars are earned.
		Assert.Contains("\"0\"", play.Line("StarScore"));

		play.Click("Level02");	// locked: nothing happens
		play.player.Wait(1f);
		Assert.DoesNotContain("scene Temp_Loading", play.output.ToString());
		play.Then(() => play.Click("Level01"), "scene Story");
		Assert.Contains("[story_01]", play.Line("Story"));
		Assert.Contains("sound play ch_1", play.output.ToString());
		// A touch on the story screen goes on to loading within 1 s.
		play.Then(() => play.player.Click(480f, 320f), "scene Temp_Loading", 1f);
		play.NoErrors();
	}

	[Fact]
	public void StarsOfPlayedLevelsAndTheChapterTotal()
	{
		PreferencesManager.SetLevelScore("c1_1", 3);
		PreferencesManager.SetLevelScore("c1_2", 2);
		PreferencesManager.SetLevelScore("c1_3", 0);
		Chapter(1);
		Assert.Contains("\"5\"", play.Line("StarScore"));
		// Stars are drawn one object per star earned: 3 + 2 + 0 gives 5 Star lines, matching the
		// total, and the level scored 0 adds none.
		Assert.Equal(5, play.Screen().Split('\n').Count(l => l.StartsWith("Star (")));
		play.NoErrors();
	}

	[Fact]
	public void ALevelWithoutAMapShowsItsLoadingTextsThenGoesBackToLevelSelection()
	{
		// With a score of 0 stored for c1_20, clicking Level20 still leads to loading, even though
		// no map asset exists for it.
		PreferencesManager.SetLevelScore("c1_20", 0);
		Chapter(1);
		Assert.Null(Resources.Load("Maps/Full/c1_20", typeof(TextAsset)));
		play.Then(() => play.Click("Level20"), "scene Temp_Loading");
		Assert.Contains("\"Loading...\"", play.Line("LoadingText01"));
		Assert.NotNull(play.Line("LoadingText03"));
		// The empty action just waits for the automatic return to level selection.
		play.Then(() => { }, "scene LevelSelection");
		play.player.Wait(0.5f);
		Assert.Contains("[stage_01_bubble]", play.Line("Level20"));
		play.Then(() => play.player.Escape(), "scene ChapterSelection");	// the history is as before the level
		play.NoErrors();
	}

	[Fact]
	public void CreditsPlayTheMainMusicAndGoBack()
	{
		play.StartAt("MainMenu");
		play.player.Wait(0.5f);
		play.Click("OK");
		// The music is stopped first, so the "sound play main" line that is awaited must come from
		// clicking Credit.
		AudioManager.instance.audio.Stop();
		play.Then(() => play.Click("Credit"), "sound play main");
		Assert.NotNull(play.Line("CreditText"));
		play.player.Wait(0.5f);
		play.Then(() => play.Click("Back"), "scene MainMenu");
		play.NoErrors();
	}

	[Fact]
	public void WindowHistory_PushPopPeekAndRemoveBehind()
	{
		WindowManager wm = new GameObject("wm").AddComponent<WindowManager>();
		Assert.Null(wm.Pop());
		foreach (string level in new[] { "MainMenu", "ChapterSelection", "LevelSelection", "Game_Type_01" }) wm.Push(new WindowData(level));
		Assert.Equal("Game_Type_01", wm.Peek().level);
		// RemoveBehind drops every entry above the named one: [MainMenu, ChapterSelection,
		// LevelSelection, Game_Type_01] becomes [MainMenu, ChapterSelection].
		wm.RemoveBehind("ChapterSelection");
		Assert.Equal("ChapterSelection", wm.Pop().level);
		Assert.Equal("MainMenu", wm.Peek().level);
		wm.RemoveBehind("Credit");	// not in the history: all goes
		Assert.Null(wm.Peek());
	}
}
