// Walls, switches, moving things and guns; Nuclia's bomb; tutorials; and the rules they rest on.
// Level 1-5 (screen points): Chlory (130, 320), neutral cells N1 (480, 320) and N2 (230, 540, moved by loop 2), Peepee (830, 320);
// latch wall 1 (330, 320) going down to (330, 140), break wall 3 (630, 320) between N1 and Peepee; switches 1 (130, 140),
// 2 (60, 470), 3 (250, 140); a gun (400, 130) firing up across Chlory's tentacle to N1; a tutorial shown from 1 s to 6 s.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WallTests
{
	readonly Play play = new Play();

	/// <summary>
	/// The cast fails for a cell that is not an ActiveCell.
	/// </summary>
	static Tentacler TentacleTo(CellBase from, CellBase to) { return ((ActiveCell)from).GetTentaclerTargetTo(to); }

	[Fact]
	public void AWallStopsADrawnTentacleALatchSwitchMovesItAwayAndBackAndTheWallComingBackCutsTheTentacleItCrosses()
	{
		play.Level(1, 5);
		// World units are screen pixels over 100 about (480, 320): (130 - 480) / 100 = -3.5, and
		// (230, 540) gives (-2.5, 2.2).
		CellBase chlory = Play.Cell(-3.5f, 0f), n1 = Play.Cell(0f, 0f);
		play.player.Drag(130f, 320f, 480f, 320f);
		play.player.Wait(0.2f);
		Assert.Contains("<tentacle_chlory>", play.Screen());
		play.player.Wait(2f);
		Assert.DoesNotContain("<tentacle_chlory>", play.Screen());	// it met the wall and came back
		Assert.True(play.Seed("Chlory", 130, 320) >= 30);

		// A tentacle onto switch 1 turns it on.
		play.player.Drag(130f, 320f, 130f, 140f);
		play.player.Wait(1.5f);
		Assert.Equal("<sw_1_on>", play.At("Sprite", 130, 140));
		Assert.Equal("<wall_2>", play.At("Wall", 330, 140));	// the latch went to its end and stays
		play.player.Drag(130f, 320f, 480f, 320f);
		play.player.Wait(2.5f);
		Tentacler across = TentacleTo(chlory, n1);
		Assert.Equal(Tentacler.State.LINKED, across.state);
		Assert.Equal("<wall_2>", play.At("Wall", 330, 140));

		// This drag crosses the tentacle from Chlory down to switch 1 at x 130.
		play.player.Drag(80f, 230f, 180f, 230f);	// cut the switch's tentacle: the latch goes back
		play.player.Wait(1.5f);
		Assert.Equal("<sw_1>", play.At("Sprite", 130, 140));
		Assert.Equal("<wall_2>", play.At("Wall", 330, 320));
		Assert.NotEqual(Tentacler.State.LINKED, across.state);
		play.NoErrors();
	}

	[Fact]
	public void ALoopSwitchMovesItsCellRoundUntilUnlinkedAndABreakSwitchBreaksTheWallThePeepeeAIDidNotAimThrough()
	{
		play.Level(1, 5);
		CellBase n1 = Play.Cell(0f, 0f), peepee = Play.Cell(3.5f, 0f), n2 = Play.Cell(-2.5f, 2.2f);
		play.player.Drag(130f, 320f, 60f, 470f);
		play.player.Wait(1.5f);
		Vector3 at = n2.transform.position;
		// Above -2.2, N2 has moved from its start at x -2.5.
		Assert.True(at.x > -2.2f);
		play.player.Wait(1.5f);
		Assert.NotEqual(at, n2.transform.position);
		play.player.Wait(1.5f);
		Assert.True((n2.transform.position - at).magnitude < 0.05f);	// round in 3 s
		// This drag crosses the tentacle from Chlory to switch 2.
		play.player.Drag(60f, 395f, 140f, 395f);	// unlinked: it stops
		at = n2.transform.position;
		play.player.Wait(1f);
		Assert.Equal(at, n2.transform.position);

		// Peepee has no tentacle out while the wall stands.
		Assert.All(((ActiveCell)peepee).tentaclerList, t => Assert.Equal(Tentacler.State.NONE, t.state));
		play.player.Drag(130f, 320f, 250f, 140f);
		play.player.Wait(1.5f);
		Assert.Null(play.At("Wall", 630, 320));
		play.player.Wait(3f);
		Assert.Null(play.Find("BreakParticle(Clone)"));	// the effect is gone once played
		// With the wall gone, Peepee reaches for N1.
		Assert.Contains(((ActiveCell)peepee).tentaclerList, t => t.targetLinkHole == n1 && t.state != Tentacler.State.NONE);
		play.NoErrors();
	}

	[Fact]
	public void AGunFiresOnlyOnceRechargedAndItsBulletCutsTheTentacleItCrossesWhereItCrosses()
	{
		play.Level(1, 5);
		CellBase chlory = Play.Cell(-3.5f, 0f), n1 = Play.Cell(0f, 0f);
		play.player.Click(400f, 130f);	// not recharged yet
		play.player.Wait(0.3f);
		Assert.DoesNotContain("<bullet>", play.Screen());

		// Switch 1 moves the latch wall out of the way, so the tentacle can reach N1.
		play.player.Drag(130f, 320f, 130f, 140f);
		play.player.Wait(1.2f);
		play.player.Drag(130f, 320f, 480f, 320f);
		play.player.Wait(2.5f);
		Tentacler across = TentacleTo(chlory, n1);
		Assert.Equal(Tentacler.State.LINKED, across.state);
		// Recharged, the gun shows its bullet.
		Assert.Equal("<bullet>", play.At("BulletAni", 400, 143));
		play.player.Click(400f, 130f);
		Assert.Null(play.Line("BulletAni"));
		// Up to 30 frames for the bullet to reach the tentacle.
		for (int i = 0; i < 30 && across.state == Tentacler.State.LINKED; i++) Engine.Frame();
		Assert.Equal(Tentacler.State.RETURNING, across.state);
		Assert.InRange(across.tentaclers[Tentacler.LEFT].distance, 2.5f, 2.9f);	// cut at x = -0.8, 2.7 from Chlory's centre
		Assert.StartsWith("Bullet (400, ", play.Line("Bullet"));	// on its way up
		play.NoErrors();
	}

	// Level 1-6: Nuclia (480, 320) bombs every 3 s, reach 3; Chlory cells: small (330, 440), middle (630, 440), far (130, 320),
	// and (480, 120) behind a wall.
	[Fact]
	public void NucliasBombTakesSeedsFromTheEnemyCellsItReachesAndTheSmallOneFallsToNuclia()
	{
		play.Level(1, 6);
		// The small cell starts with 3 seeds and the middle one with 20.
		Assert.Equal("3", play.At("Chlory", 330, 440));
		Assert.Equal("20", play.At("Chlory", 630, 440));
		play.player.Wait(3f);
		Assert.Equal("<nuclia>", play.At("Character", 330, 440));
		// The bomb takes 4 to 5 seeds from the middle cell, more than the small cell has.
		Assert.InRange(play.Seed("Chlory", 630, 440), 15, 16);
		// The far cell is out of reach and the cell behind the wall is shielded, so both keep
		// their seeds.
		Assert.Equal("30", play.At("Chlory", 130, 320));
		Assert.Equal("20", play.At("Chlory", 480, 120));
		play.NoErrors();
	}

	[Fact]
	public void ATutorialAppearsAndGoesAtItsTimesAndWaitsWhileTheGameIsPaused()
	{
		play.Level(1, 5);
		Assert.Null(play.Line("Tutorial(Clone)"));
		play.player.Wait(1f);
		Assert.Equal("Tutorial(Clone) (480, 420) [tutorial_switch]", play.Line("Tutorial(Clone)"));
		play.Click("Button_Pause");
		// The 2 paused seconds do not count toward the tutorial's times.
		play.player.Wait(2f);
		play.Click("Continue");
		play.player.Wait(3f);
		Assert.NotNull(play.Line("Tutorial(Clone)"));	// 7 s since the start, under 6 s of play
		play.player.Wait(2f);
		Assert.Null(play.Line("Tutorial(Clone)"));
		play.NoErrors();
	}

	// ---- the rules they rest on ----

	[Fact]
	public void ALatchStopsAtItsLastEndGoesBackFromWhereItIsWhenStoppedAndALoopGoesRoundUntilStopped()
	{
		play.Level(1, 5);
		Movement latch = new GameObject("Latch", typeof(Movement)).GetComponent<Movement>();
		latch.type = Movement.Type.LATCH;
		// From (0, 0) right to (1, 0), then up to (1, 1).
		latch.paths = new List<MovePath> { new MovePath(Vector2.zero, new Vector2(1f, 0f), 1f, 0f), new MovePath(new Vector2(1f, 0f), new Vector2(1f, 1f), 1f, 0f) };
		Movement loop = new GameObject("Loop", typeof(Movement)).GetComponent<Movement>();
		loop.paths = new List<MovePath> { new MovePath(Vector2.zero, new Vector2(2f, 0f), 1f, 0f), new MovePath(new Vector2(2f, 0f), Vector2.zero, 1f, 0f) };
		// One frame lets the new objects start before they are told to play.
		Engine.Frame();
		latch.SendMessage("OnPlay");
		loop.SendMessage("OnPlay");
		Engine.Run(1.5f);
		// At 1.5 s the latch is halfway up its second path.
		Assert.InRange(latch.transform.position.y, 0.45f, 0.55f);
		// The loop reaches x 2 at 1 s, so at 1.5 s it is halfway back.
		Assert.InRange(loop.transform.position.x, 0.9f, 1.1f);	// on its way back
		latch.SendMessage("OnStop");
		loop.SendMessage("OnStop");
		Engine.Run(0.5f);
		Assert.InRange(latch.transform.position.y, -0.05f, 0.05f);	// back down the second path, no jump
		Assert.InRange(latch.transform.position.x, 0.95f, 1.05f);
		// A stopped loop stays where it is.
		Assert.InRange(loop.transform.position.x, 0.9f, 1.1f);
		Engine.Run(2f);
		Assert.InRange(latch.transform.position.x, -0.05f, 0.05f);	// at its start, and stays
		latch.SendMessage("OnPlay");
		Engine.Run(3f);
		// Played again, it runs to its last end and stays exactly there.
		Assert.Equal(new Vector3(1f, 1f, 0f), latch.transform.position);
		play.NoErrors();
	}

	[Fact]
	public void NoCellIsReachableThroughAWallAndABrokenWallNoLongerCounts()
	{
		play.Level(1, 5);
		GameBoard board = play.Find("GameBoard").GetComponent<GameBoard>();
		CellBase n1 = Play.Cell(0f, 0f), peepee = Play.Cell(3.5f, 0f), chlory = Play.Cell(-3.5f, 0f);
		CellAI ai = peepee.GetComponent<CellAI>();
		Assert.False(board.IsRechable(peepee, n1));
		Assert.False(board.IsRechable(chlory, n1));
		Assert.Empty(ai.FilterReachable(peepee, new List<CellBase> { n1 }, 10f));
		// Level 1-5 has four walls.
		Assert.Equal(4, board.GetAllWalls().Count);

		// Movement 3 drives the break wall: it leaves the wall count at once, while reachability
		// changes only after the wait.
		board.GetMovementsById(3).Single().SendMessage("OnPlay");
		Assert.Equal(3, board.GetAllWalls().Count);
		play.player.Wait(0.6f);
		Assert.True(board.IsRechable(peepee, n1));
		// N1 and Peepee are 3.5 apart, inside a reach of 10.
		Assert.Equal(new[] { n1 }, ai.FilterReachable(peepee, new List<CellBase> { n1 }, 10f));
		Assert.Empty(ai.FilterReachable(peepee, new List<CellBase> { n1 }, 3f));	// and still out of a short reach
		play.NoErrors();
	}
}
