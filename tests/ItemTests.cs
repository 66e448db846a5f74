// Items in play, paid with sunlight (each item's count is the sunlight over its price); and the rules of each item.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so every test gets its own Play and starts on an
	/// emptied prefs file.
	/// </summary>
	readonly Play play = new Play();

	void Level(int level, int sunlight)
	{
		// Sunlight is set before the level opens, because the bar's counts are worked from it.
		PreferencesManager.SetSunlight(sunlight);
		play.Level(1, level);
	}

	// The count labels of the bar, left to right: speed up, speed down, seed plus, seed minus, break wall, to Chlory.
	string Counts() { return string.Join(" ", play.Screen().Split('\n').Where(l => l.StartsWith("Count (")).Select(l => l.Split('"')[1])); }

	/// <summary>
	/// The frame is blue while the item is chosen and waiting for a target, and gray otherwise.
	/// </summary>
	Color Frame(string item) { return play.Find("Item_" + item).guiTexture.color; }

	static List<CellBase> Cells() { return Object.FindObjectsOfType(typeof(CellBase)).Cast<CellBase>().ToList(); }

	static CellBase Cell(CellBase.Tribe tribe) { return Cells().First(c => c.tribe == tribe); }

	// Touches a thing of the board where the screen shows it.
	void Touch(Component c)
	{
		// Board things sit in world units, so the click goes to the screen point the camera
		// projects them to.
		Vector3 p = Camera.main.WorldToScreenPoint(c.transform.position);
		play.player.Click(p.x, p.y);
	}

	// Level 1-1: Chlory cells at (180, 370) and (180, 170), neutral cells at (480, 370) and (730, 170).
	[Fact]
	public void SeedPlusFromTheBarOnAnOwnCellAddsTenSeedsAndTheCountsAndSunlightGoDown()
	{
		Level(1, 50);
		Assert.Equal("50", play.At("Sunlight", 864, 45));
		// With 50 sunlight the counts imply prices 5, 5, 3, 3, 5 and 10, with the remainder
		// dropped (50 / 3 = 16).
		Assert.Equal("10 10 16 16 10 5", Counts());
		play.Click("Item_seed_plus");
		int seed = play.Seed("Chlory", 180, 370);
		play.player.Click(180f, 370f);
		// The range leaves room for one seed the cell grows by itself between the two reads.
		Assert.InRange(play.Seed("Chlory", 180, 370), seed + 10, seed + 11);
		Assert.Equal("47", play.At("Sunlight", 864, 45));
		// Paying 3 leaves 47, so the counts become 47 / 5 = 9, 47 / 3 = 15 and 47 / 10 = 4.
		Assert.Equal("9 9 15 15 9 4", Counts());
		Assert.Equal(47, PreferencesManager.GetSunlight());
		play.NoErrors();
	}

	// Level 1-5: a Chlory cell, neutral cells, a Peepee cell and four walls. A chosen item waits for a touch on its targets only.
	[Fact]
	public void SeedPlusMinusAndChangeToChloryWorkOnlyOnTheirTargetsEachPayingOnce()
	{
		Level(5, 100);
		CellBase own = Cell(CellBase.Tribe.CHLORY), enemy = Cell(CellBase.Tribe.PEEPEE), neutral = Cell(CellBase.Tribe.NEUTRALITY);

		play.Click("Item_seed_plus");
		Assert.Equal(Color.blue, Frame("seed_plus"));
		int enemySeed = enemy.seed;
		Touch(enemy);
		// A touch on a cell that is not a target changes no more than a seed of normal play, and
		// costs nothing.
		Assert.InRange(enemy.seed, enemySeed - 1, enemySeed + 1);
		Assert.Equal(100, PreferencesManager.GetSunlight());
		int ownSeed = own.seed;
		Touch(own);
		Assert.InRange(own.seed, ownSeed + 10, ownSeed + 11);
		Assert.Equal(97, PreferencesManager.GetSunlight());
		// Once it has paid, the item is no longer chosen.
		Assert.Equal(Color.gray, Frame("seed_plus"));

		play.Click("Item_seed_minus");
		ownSeed = own.seed;
		Touch(own);
		Assert.InRange(own.seed, ownSeed - 1, ownSeed + 1);
		enemySeed = enemy.seed;
		Touch(enemy);
		Assert.InRange(enemySeed - enemy.seed, 9, 10);
		// With only 4 seeds, taking 10 would leave none.
		enemy.seed = 4;
		play.Click("Item_seed_minus");
		Touch(enemy);
		Assert.Equal(1, enemy.seed);	// never the last seed
		// 91 = 100 - 3 - 3 - 3: seed plus once and seed minus twice; the touch on the own cell
		// cost nothing.
		Assert.Equal(91, PreferencesManager.GetSunlight());

		play.Click("Item_to_chlory");
		Touch(own);
		Assert.Equal(91, PreferencesManager.GetSunlight());
		Vector3 at = neutral.transform.position;
		Touch(neutral);
		// Changing a neutral cell to Chlory costs 10.
		Assert.Equal(81, PreferencesManager.GetSunlight());
		// The change takes a few frames, so the board is searched again after the wait.
		play.player.Wait(0.1f);
		Assert.Contains(Cells(), c => c.tribe == CellBase.Tribe.CHLORY && c.transform.position == at);
		Assert.DoesNotContain(Cells(), c => c.tribe == CellBase.Tribe.NEUTRALITY && c.transform.position == at);
		play.NoErrors();
	}

	[Fact]
	public void SpeedUpAndDownActAtOnceOnOwnAndEnemyCellsForTheirDuration()
	{
		Level(5, 100);
		// Durations are cut to at most 1 s, so the buffs have ended by the time the 1.2 s wait
		// below is over.
		foreach (Buff buff in play.Find("Cache").GetComponent<BuffCache>().buffList) buff.duration = Mathf.Min(buff.duration, 1f);
		ActiveCell own = (ActiveCell)Cell(CellBase.Tribe.CHLORY), enemy = (ActiveCell)Cell(CellBase.Tribe.PEEPEE);
		play.Click("Item_speed_up");
		Assert.Equal(0.5f, own.seedUpMuliplyer);	// seeds come twice as fast
		Assert.Equal(1f, enemy.seedUpMuliplyer);
		Assert.Equal(95, PreferencesManager.GetSunlight());
		play.Click("Item_speed_up");	// still running: no second payment
		Assert.Equal(95, PreferencesManager.GetSunlight());
		play.Click("Item_speed_down");
		// Speed down acts on the enemy only and leaves the running speed up on the own cell.
		Assert.Equal(1.5f, enemy.seedUpMuliplyer);
		Assert.Equal(0.5f, own.seedUpMuliplyer);
		Assert.Equal(90, PreferencesManager.GetSunlight());

		play.player.Wait(1.2f);
		Assert.Equal(1f, own.seedUpMuliplyer);
		Assert.Equal(1f, enemy.seedUpMuliplyer);
		play.NoErrors();
	}

	// The touched wall breaks, and with it every wall within the buff's reach (values[1]) of the touch.
	[Fact]
	public void BreakWallBreaksTheTouchedWallAndTheWallsWithinReach()
	{
		Level(5, 100);
		List<Wall> walls = Object.FindObjectsOfType(typeof(Wall)).Cast<Wall>().ToList();
		// The reach is set to the 2.5 used below to pick the walls.
		play.Find("Cache").GetComponent<BuffCache>().buffList.First(b => b.type == Buff.Type.BREAK_WALL).values[1] = 2.5f;
		// The wall with the most walls within 2.5 of it is the one touched.
		Wall touched = walls.OrderBy(w => walls.Count(o => Vector3.Distance(o.transform.position, w.transform.position) < 2.5f)).Last();
		List<Wall> near = walls.Where(w => Vector3.Distance(w.transform.position, touched.transform.position) < 2.5f).ToList();
		// The touched wall plus at least one other is in reach, and at least one wall is out of
		// it, so both sides of the rule are checked.
		Assert.InRange(near.Count, 2, walls.Count - 1);

		play.Click("Item_break_wall");
		Touch(Cell(CellBase.Tribe.CHLORY));	// not a wall
		Assert.Equal(100, PreferencesManager.GetSunlight());
		Touch(touched);
		Assert.Equal(95, PreferencesManager.GetSunlight());
		play.player.Wait(1f);
		// A destroyed Unity object compares equal to null, so what is left must be exactly the
		// walls out of reach.
		Assert.Equal(walls.Except(near), walls.Where(w => w != null));
		play.NoErrors();
	}

	// Level 1-1 has no enemy: seed minus has nothing to act on there.
	[Fact]
	public void TouchingAChosenItemAgainCancelsItAndChoosingAnotherSwitches()
	{
		Level(1, 50);
		play.Click("Item_seed_plus");
		// A second click on the chosen item cancels it without paying.
		play.Click("Item_seed_plus");
		Assert.Equal(Color.gray, Frame("seed_plus"));
		int seed = play.Seed("Chlory", 180, 370);
		play.player.Click(180f, 370f);
		Assert.InRange(play.Seed("Chlory", 180, 370), seed, seed + 1);

		play.Click("Item_seed_plus");
		// Choosing another item while one is chosen switches to it.
		play.Click("Item_seed_minus");
		Assert.Equal(Color.gray, Frame("seed_plus"));
		Assert.Equal(Color.blue, Frame("seed_minus"));
		play.player.Click(180f, 370f);
		Assert.InRange(play.Seed("Chlory", 180, 370), seed, seed + 1);
		Assert.Equal("50", play.At("Sunlight", 864, 45));

		play.Click("Item_seed_minus");
		play.Click("Item_seed_plus");
		play.player.Click(180f, 370f);
		Assert.InRange(play.Seed("Chlory", 180, 370), seed + 10, seed + 11);
		Assert.Equal("47", play.At("Sunlight", 864, 45));
		play.NoErrors();
	}

	[Fact]
	public void AnItemCostingMoreThanTheSunlightCannotBeChosen()
	{
		// 4 sunlight buys only the two items priced 3.
		Level(1, 4);
		Assert.Equal("0 0 1 1 0 0", Counts());
		Assert.Equal("[item_off]", play.At("Icon", 547, 45));
		play.Click("Item_to_chlory");
		Assert.Equal(Color.gray, Frame("to_chlory"));
		play.player.Click(480f, 370f);
		Assert.Equal("3", play.At("Neutral", 480, 370));

		play.Click("Item_seed_plus");
		play.player.Click(180f, 370f);
		Assert.Equal("1", play.At("Sunlight", 864, 45));
		// The 1 sunlight left buys nothing.
		Assert.Equal("0 0 0 0 0 0", Counts());
		int seed = play.Seed("Chlory", 180, 370);
		play.Click("Item_seed_plus");
		Assert.Equal(Color.gray, Frame("seed_plus"));
		play.player.Click(180f, 370f);
		Assert.InRange(play.Seed("Chlory", 180, 370), seed, seed + 1);
		Assert.Equal(1, PreferencesManager.GetSunlight());
		play.NoErrors();
	}
}
