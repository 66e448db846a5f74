// Play a level (link, flow, capture, supply, cut), the enemy AI, winning and losing, pause; and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game through Play and reads the screen as lines such as `Chlory (180, 370)
/// "30"`, where the leading word names the object and the quoted text is what it shows.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit makes a new GameTests for each test, so this constructor runs every time: it empties
	/// the PlayerPrefs file and sets Random.seed to 1, and no test sees another's progress or
	/// random draws.
	/// </summary>
	readonly Play play = new Play();

	// Level 1-1: Chlory cells at (180, 370) and (180, 170), neutral cells at (480, 370) taking 3 seeds and (730, 170) taking 5.
	[Fact]
	public void FromTheMenusACountDownThenADragLinksAndSeedsCaptureANeutralCell()
	{
		play.StartAt("MainMenu");
		play.player.Wait(0.5f);
		play.Click("OK");
		// Then notes the output's length before the click, so only a "scene ChapterSelection"
		// printed after it counts, not one from an earlier load.
		play.Then(() => play.Click("Play"), "scene ChapterSelection");
		play.player.Wait(1f);
		play.Then(() => play.Click("Chapter1"), "scene LevelSelection");
		play.player.Wait(0.5f);
		play.Then(() => play.Click("Level01"), "scene Story");
		play.Then(() => play.player.Click(480f, 320f), "scene Game_Type_01");
		Assert.Equal("1-1 First Light", play.At("Title", 480, 384));
		Assert.Equal("3", play.At("Neutral", 480, 370));
		// This drag comes while the count-down still runs, so the check below expects the lone
		// cell still at 30 seeds.
		play.player.Drag(180f, 370f, 480f, 370f);
		Assert.Equal("30", play.At("Chlory", 180, 370));	// the count-down holds the board

		// After 1.6 s "Start!" is up; the 0.8 s after it lets the count-down finish before the
		// real drag.
		play.player.Wait(1.6f);
		Assert.Equal("Start!", play.At("Start", 480, 320));
		play.player.Wait(0.8f);
		play.player.Drag(180f, 370f, 480f, 370f);
		play.player.Wait(1.5f);
		// The count drops below 30 while the tentacle grows, before any capture.
		Assert.True(play.Seed("Chlory", 180, 370) < 30);	// the tentacle took its seeds
		Assert.Contains("<core_chlory>", play.Screen());
		play.player.Wait(4f);
		// The line at (480, 370) is found by its point alone, whatever its name, and its first
		// word is the owner: after the capture that word is Chlory.
		Assert.Equal("Chlory", play.Screen().Split('\n').First(l => l.Contains("(480, 370) \"")).Split(' ')[0]);
		Assert.Null(play.At("Neutral", 480, 370));
		// NoErrors fails on any exception the engine caught during the frames, even when every
		// check above passed.
		play.NoErrors();
	}

	[Fact]
	public void ADragBetweenOwnCellsSuppliesAndASwipeCutsTheTentacle()
	{
		play.Level(1, 1);
		// A drag between two own cells makes a supply link, from the lower cell at (180, 170) to
		// the upper one.
		play.player.Drag(180f, 170f, 180f, 370f);
		play.player.Wait(3f);
		// The upper cell climbs above 30 and the lower one falls under 10 as its seeds flow up the
		// link.
		Assert.True(play.Seed("Chlory", 180, 370) > 30);
		int lower = play.Seed("Chlory", 180, 170);
		Assert.True(lower < 10);

		// The source is the first ActiveCell whose world y is below -1.
		ActiveCell from = Engine.AllObjects().Select(g => g.GetComponent<ActiveCell>()).First(c => c != null && c.transform.position.y < -1f);
		Assert.Contains(from.tentaclerList, t => t.state == Tentacler.State.LINKED);
		play.player.Click(600f, 500f);	// a tap cuts nothing, and the swipe after it cuts only once it ends
		play.player.Wait(0.1f);
		Assert.DoesNotContain("<cutting>", play.Screen());
		// SetMouse holds the button at (120, 280), then at (240, 260); that stroke crosses the
		// supply tentacle, which runs up x = 180 from y 170 to 370.
		Input.SetMouse(new Vector3(120f, 280f, 0f), true);
		Engine.Frame();
		Input.SetMouse(new Vector3(240f, 260f, 0f), true);
		Engine.Frame();
		// A second frame with no move: the cut path shows, but nothing is cut while the button
		// stays down.
		Engine.Frame();
		Assert.Contains("<cut_path>", play.Screen());
		Assert.DoesNotContain("<cutting>", play.Screen());
		// Releasing the button ends the swipe, and only then does "<cutting>" appear.
		Input.SetMouse(new Vector3(240f, 260f, 0f), false);
		play.player.Wait(0.1f);
		Assert.Contains("<cutting>", play.Screen());
		// Two seconds let the cut tentacle draw back until every tentacler of the source is NONE.
		play.player.Wait(2f);
		Assert.All(from.tentaclerList, t => Assert.Equal(Tentacler.State.NONE, t.state));
		Assert.DoesNotContain("<core_chlory>", play.Screen());
		play.NoErrors();
	}

	[Fact]
	public void EachEnemyAILinksByItself()
	{
		HashSet<string> linked = new HashSet<string>();
		foreach (int level in new[] { 2, 3, 4 }) {
			play.Level(1, level);
			// Each level runs 240 frames, and the cells' AIs are sampled after every one.
			for (int i = 0; i < 240; i++) {
				Engine.Frame();
				// A cell whose ai is null is skipped; an AI counts as soon as its cell has any
				// tentacler out of NONE.
				foreach (CellAI ai in UnityEngine.Object.FindObjectsOfType(typeof(CellAI)))
					if (ai.ai != null && ai.GetComponent<ActiveCell>().tentaclerList.Any(t => t.state != Tentacler.State.NONE)) linked.Add(ai.ai.GetType().Name);
			}
			Assert.Contains("<tentacle_", play.Screen());
			play.NoErrors();
		}
		// The names are sorted, so the order in which the AIs first linked does not matter; the
		// exact array needs all seven to link and no other.
		Assert.Equal(new[] { "AI_Fatty_01", "AI_Nuclia_01", "AI_Peepee_01", "AI_Peepee_02", "AI_Peepee_s", "AI_Raddy_01", "AI_Raddy_02" },
			linked.OrderBy(n => n).ToArray());
	}

	[Fact]
	public void WinningShowsTimeAndStarsSavesThemOpensTheNextLevelAndTheBestTime()
	{
		play.Level(1, 1);
		play.player.Drag(180f, 370f, 480f, 370f);
		play.player.Wait(8f);
		Assert.Equal("Stage Clear", play.At("StageClearText", 480, 480));
		string time = play.At("ClearTime", 480, 288);
		// Minutes 00, seconds under 10 and two decimals, as in "00:07.53".
		Assert.Matches(@"^00:0\d\.\d\d$", time);
		Assert.Equal(3, play.Screen().Split('\n').Count(l => l.StartsWith("Star") && l.EndsWith("[star_open]")));
		Assert.Equal(3, PreferencesManager.GetLevelScore("c1_1"));
		// The next level reads 0, the value SettingTests shows for an opened level with no stars,
		// where a locked one reads -1.
		Assert.Equal(0, PreferencesManager.GetLevelScore("c1_2"));

		play.Then(() => play.Click("Replay"), "scene Game_Type_01");
		play.player.Wait(0.5f);
		// After Replay the best time shown is the first clear's time.
		Assert.Equal(time, play.At("BestTime", 480, 576));
		Assert.Null(play.Line("StageClearText"));

		play.player.Wait(3f);
		play.player.Drag(180f, 370f, 480f, 370f);
		play.player.Wait(8f);
		play.Then(() => play.Click("Next"), "scene Game_Type_01");
		Assert.StartsWith("1-2 ", play.At("Title", 480, 384));
		play.player.Wait(3f);
		play.Click("Button_Pause");
		play.player.Wait(0.5f);
		play.Then(() => play.Click("Menu"), "scene LevelSelection");
		play.player.Wait(0.5f);
		// StarScore stays 3, so the second clear of 1-1 added no stars on top of the first.
		Assert.Equal("2", play.At("Label02", 326, 448));
		Assert.Equal("3", play.At("StarScore", 864, 576));
		play.NoErrors();
	}

	// Level 1-3: the enemy takes the lone Chlory cell.
	[Fact]
	public void LosingEveryOwnCellShowsStageFailed()
	{
		play.Level(1, 3);
		// Polls one second at a time for at most 30 s, stopping as soon as the failed popup shows.
		for (int i = 0; i < 30 && play.Line("StageFailedText") == null; i++) play.player.Wait(1f);
		Assert.Equal("Stage Failed", play.At("StageFailedText", 480, 416));
		Assert.Null(play.Line("Chlory"));
		// Home opens the pause menu while playing, as the pause test shows, but not while this
		// popup is up.
		play.player.Home();
		Assert.Null(play.Line("Continue"));	// no pause menu over the popup
		play.NoErrors();
	}

	[Fact]
	public void PauseStopsBoardTimerAndAIContinueResumesHomeShowsPause()
	{
		play.Level(1, 2);
		play.player.Wait(1f);
		play.Click("Button_Pause");
		play.player.Wait(0.5f);
		Assert.Equal("1-2", play.At("LevelName", 480, 499));
		// The whole screen is saved while paused; three seconds later it must match exactly, so
		// board, timer and AI all stood still.
		string paused = play.Screen();
		play.player.Wait(3f);
		Assert.Equal(paused, play.Screen());

		play.Click("Continue");
		play.player.Wait(1f);
		Assert.Null(play.Line("Continue"));
		// After Continue the Time line differs from the one saved at the pause, so the timer ran
		// again.
		Assert.NotEqual(paused.Split('\n').First(l => l.StartsWith("Time")), play.Line("Time"));
		Assert.NotNull(play.Line("Button_Pause"));

		// Home pauses like the pause button; the Time line then stays the same for a second.
		play.player.Home();
		play.player.Wait(0.5f);
		Assert.NotNull(play.Line("Continue"));
		string time = play.Line("Time");
		play.player.Wait(1f);
		Assert.Equal(time, play.Line("Time"));
		play.NoErrors();
	}

	// ---- the rules they rest on ----

	// Level 1-4, each AI thinking for the Fatty cell at (3.5, 1.5): a tentacle to the neutral cell (-1, 1.8), then to the far Chlory
	// cell (-3.5, 1) with 30 seeds and the near one (-1, -1.2) with 8.
	[Fact]
	public void WithOneSeedTheAIsTakeBackTheirTentaclesToNeutralCellsAndTheyCutEachLinkedAttackByItsOwnState()
	{
		// Each AI is called directly with GoAI on the one Fatty cell, on a level freshly started
		// for it.
		foreach (IAIBase ai in new IAIBase[] { new AI_Fatty_01(), new AI_Nuclia_01(), new AI_Peepee_01(), new AI_Peepee_02(), new AI_Raddy_01(), new AI_Raddy_02() }) {
			play.Level(1, 4);
			foreach (CellAI each in UnityEngine.Object.FindObjectsOfType(typeof(CellAI))) each.timeRate = 0f;
			ActiveCell fatty = (ActiveCell)Play.Cell(3.5f, 1.5f);
			CellAI fattyAI = fatty.GetComponent<CellAI>();
			fatty.TryLinkTo(Play.Cell(-1f, 1.8f));
			fatty.seed = 1;
			ai.GoAI(fatty, fattyAI);
			// With a single seed left, the AI pulls back the tentacle it sent to the neutral cell.
			Assert.Equal(Tentacler.State.RETURNING, fatty.GetTentaclerTargetTo(Play.Cell(-1f, 1.8f)).state);

			play.player.Wait(0.5f);
			// The seed count is raised to 90 so the cell can send both tentacles below.
			fatty.seed = 90;
			fatty.TryLinkTo(Play.Cell(-3.5f, 1f));
			fatty.TryLinkTo(Play.Cell(-1f, -1.2f));
			Tentacler far = fatty.GetTentaclerTargetTo(Play.Cell(-3.5f, 1f)), near = fatty.GetTentaclerTargetTo(Play.Cell(-1f, -1.2f));
			// Waits up to 300 frames until the near tentacle is LINKED; the far one, sent the same
			// moment, is still growing.
			for (int i = 0; i < 300 && near.state != Tentacler.State.LINKED; i++) Engine.Frame();
			ai.GoAI(fatty, fattyAI);
			Assert.Equal(Tentacler.State.LINKING, far.state);
			Assert.Equal(Tentacler.State.RETURNING, near.state);	// its target has fewer seeds than it holds
			play.NoErrors();
		}
	}

	// Level 1-1 with the neutral cell moved next to Chlory (-3, 0.5): a tentacle short enough for one core.
	[Fact]
	public void AShortTentacleOfOneCoreCarriesItsSeeds()
	{
		play.Level(1, 1);
		ActiveCell chlory = (ActiveCell)Play.Cell(-3f, 0.5f);
		CellBase neutral = Play.Cell(0f, 0.5f);
		// The neutral cell moves from (0, 0.5) to (-2, 0.5), one unit from Chlory, so its tentacle
		// holds a single core.
		neutral.transform.position = new Vector3(-2f, 0.5f, 0f);
		chlory.TryLinkTo(neutral);
		play.player.Wait(1f);
		Tentacler tentacle = chlory.GetTentaclerTargetTo(neutral);
		Assert.Equal(Tentacler.State.LINKED, tentacle.state);
		Assert.Single(tentacle.tentaclers[Tentacler.LEFT].coreList);
		play.player.Wait(4f);
		// Play.Cell finds a cell within 0.1 of a point, so this is the moved cell, now of the
		// Chlory tribe.
		Assert.Equal(CellBase.Tribe.CHLORY, Play.Cell(-2f, 0.5f).tribe);
		play.NoErrors();
	}

	[Fact]
	public void LevelDataReadsAMap()
	{
		// The signature "c1_4" names the map; LoadLevel returns the WindowData that loads its
		// scene.
		LevelData data = new LevelData("c1_4", 1, 4);
		WindowData window = data.LoadLevel();
		Assert.Equal("Game_Type_01", window.level);
		Assert.Same(data, window.GetValue("LevelData"));
		Assert.Equal(4, window.GetValue("iLevelIndex"));
		Assert.Equal("title_1_4", data.title);
		Assert.Equal("loading_tip_nuclia", data.loadingText01);
		// The gaps are (stars, seconds) pairs; the StageClear test below traces how a time picks
		// its pair.
		Assert.Equal(new[] { new Vector2(3f, 90f), new Vector2(2f, 180f) }, data.scoreGapList);
		CellData nuclia = data.cellDataList.Single(c => c.character == CellBase.Character.NUCLIA);
		Assert.Equal("nuclia_01", nuclia.ai);
		Assert.Equal(6f, nuclia.eventInterval);
		// The first cell reads -1 as its event interval, while the Nuclia cell reads 6.
		Assert.Equal(-1f, data.cellDataList[0].eventInterval);

		LevelData walls = new LevelData("c1_5", 1, 5);
		Assert.NotNull(walls.LoadLevel());
		// Walls without movementData give null, so the types line up with the walls in order.
		Assert.Equal(new[] { null, null, (Movement.Type?)Movement.Type.LATCH, Movement.Type.BREAK },
			walls.wallDataList.Select(w => w.movementData == null ? (Movement.Type?)null : w.movementData.type));
		Assert.Equal(45f, walls.wallDataList[1].ang.z);
		Assert.Equal(3, walls.switchDataList.Count);
		Assert.Equal(6f, walls.tutorialDataList[0].disappearDelay);

		CultureInfo culture = CultureInfo.CurrentCulture;
		// With de-DE the current culture writes -3.5 as "-3,5"; the map must still read as -3.5.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");	// a device whose decimals have a comma
		try {
			LevelData comma = new LevelData("c1_4", 1, 4);
			Assert.NotNull(comma.LoadLevel());
			Assert.Equal(new Vector2(-3.5f, 1f), comma.cellDataList[0].pos);
		} finally {
			// The culture is put back in finally, so a failing check here does not change how
			// later tests parse numbers.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void StageClearCountsStarsFromTheScoreGapsKeepsTheBestTimeAndOpensTheNextChapter()
	{
		List<Vector2> gaps = new List<Vector2> { new Vector2(3f, 30f), new Vector2(2f, 60f) };
		GameObject popup = new GameObject("StageClear", typeof(GUIText), typeof(StageClear));
		StageClear clear = popup.GetComponent<StageClear>();
		clear.timeText = popup.guiText;
		clear.stars = new ClearStar[0];

		// The time is in hundredths: 4500 is 45.00 s; the fifth and sixth values, 1 and 20, make
		// the key "c1_20". At 45 s, past 30 but within 60, the gaps give 2 stars.
		popup.SendMessage("ShowContents", new object[] { 4500, null, 0, 0, 1, 20, gaps });
		Assert.Equal("00:45.00", clear.timeText.text);
		Assert.Equal(2, PreferencesManager.GetLevelScore("c1_20"));
		// Clearing level 20 of chapter 1 leaves chapter 2's first level at 0, an opened level with
		// no stars.
		Assert.Equal(0, PreferencesManager.GetLevelScore("c2_1"));
		// At 9000, 90 s, the best time stays 4500 and the score stays 2.
		popup.SendMessage("ShowContents", new object[] { 9000, null, 0, 0, 1, 20, gaps });
		Assert.Equal(4500, PreferencesManager.GetBestTime("c1_20"));
		Assert.Equal(2, PreferencesManager.GetLevelScore("c1_20"));
		// At 2000, 20 s, within 30, the clear earns 3 stars and becomes the best time.
		popup.SendMessage("ShowContents", new object[] { 2000, null, 0, 0, 1, 20, gaps });
		Assert.Equal(2000, PreferencesManager.GetBestTime("c1_20"));
		Assert.Equal(3, PreferencesManager.GetLevelScore("c1_20"));
	}

	[Fact]
	public void CharacterLevelsAndTentacleCountsFollowTheLevelGaps()
	{
		CharacterBasedInformation info = new CharacterBasedInformation();
		info.levelGaps = new CharacterBasedInformation.LevelGap[] {
			new CharacterBasedInformation.LevelGap { level = 1, numberOfTentacler = 1, underSeed = 0, upperSeed = 9 },
			new CharacterBasedInformation.LevelGap { level = 2, numberOfTentacler = 2, underSeed = 10, upperSeed = 29 },
			new CharacterBasedInformation.LevelGap { level = 3, numberOfTentacler = 3, underSeed = 30, upperSeed = 999 } };
		// Seeds 0 to 9 give level 1, 10 to 29 level 2, 30 and up level 3; -5, below every range,
		// still reads 1.
		Assert.Equal(new[] { 1, 1, 2, 2, 3 }, new[] { 0, 9, 10, 29, 30 }.Select(info.getLevel));
		Assert.Equal(1, info.getLevel(-5));
		// Level 4 has no gap, so its tentacle count is 0.
		Assert.Equal(new[] { 1, 2, 3, 0 }, new[] { 1, 2, 3, 4 }.Select(info.getMaxTentaclerOfLevel));
		Assert.True(info.GetTransferRate(1, 60) < info.GetTransferRate(1, 10));
		Assert.True(info.GetSeedUpRate(1, 10, 0) < info.GetSeedUpRate(1, 10, 3));
	}
}
