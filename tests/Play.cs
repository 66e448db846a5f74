// Drives the player in-process, as a user types its commands, on a fresh PlayerPrefs file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, by the assembly attribute above, because they share the prefs file, the
/// engine's static state and the random seed.
/// </summary>
public class Play
{
	public readonly StringWriter output = new StringWriter();
	public readonly Player player;

	public Play()
	{
		// Every test uses the same file in the temp folder; it is read again and emptied so
		// nothing carries over from an earlier test.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tentacle-test-prefs.txt");
		PlayerPrefs.Reload();
		PlayerPrefs.DeleteAll();
		// A fixed seed makes anything drawn from UnityEngine.Random repeat from run to run.
		UnityEngine.Random.seed = 1;
		player = new Player(output);
	}

	// Starts at the splash and waits until the named scene is loaded.
	public Play StartAt(string scene)
	{
		player.Start();
		Until("scene " + scene);
		return this;
	}

	// Lets game time pass until the output holds the text; fails after the given seconds.
	public void Until(string text, float seconds = 10f)
	{
		// The limit counts frames of Engine.frameTime, so it is game time, not wall-clock time.
		for (float t = 0f; t < seconds; t += Engine.frameTime) {
			if (output.ToString().Contains(text)) return;
			Engine.Frame();
		}
		Assert.Fail("never saw \"" + text + "\" in:\n" + output);
	}

	// Starts a level as level selection and the loading scene do (the menus' own path is GameTests' first test), past its count-down.
	public void Level(int chapter, int level)
	{
		player.Start();
		WindowManager wm = Find("WindowManager").GetComponent<WindowManager>();
		WindowData selection = new WindowData("LevelSelection");
		selection.Add("iChapterIndex", chapter);
		wm.Push(selection);
		// Level selection is pushed first, so the history under the level is the one the menus
		// would leave.
		wm.LoadLevel(new LevelData(LevelData.GetLevelSigniture(chapter, level), chapter, level).LoadLevel());
		Until("scene Game_Type_01");
		player.Wait(3f);
	}

	// What the screen shows for a thing at a point: `Chlory (180, 370) "30"` gives "30"; null when it is not there.
	public string At(string name, int x, int y)
	{
		string line = Screen().Split('\n').FirstOrDefault(l => l.StartsWith(name + " (" + x + ", " + y + ")"));
		return line == null ? null : line.Substring(line.IndexOf(')') + 2).Trim('"');
	}

	public int Seed(string name, int x, int y) { return int.Parse(At(name, x, y)); }

	// Does the action, then lets time pass until the output printed after it holds the text.
	public void Then(Action action, string text, float seconds = 10f)
	{
		// Only output printed after the action counts, so text from an earlier scene cannot end
		// the wait.
		int mark = output.ToString().Length;
		action();
		for (float t = 0f; t < seconds; t += Engine.frameTime) {
			if (output.ToString().IndexOf(text, mark, StringComparison.Ordinal) >= 0) return;
			Engine.Frame();
		}
		Assert.Fail("never saw \"" + text + "\" after the action in:\n" + output);
	}

	// From the main menu (or level selection) to a chapter's level selection, through the chapter strip.
	public void Chapter(int chapter)
	{
		Then(() => { if (Line("Play") != null) Click("Play"); else Click("Back"); }, "scene ChapterSelection");
		player.Wait(0.5f);
		// The strip moves 300 px per chapter: for chapter 3 the drag goes from 780 to 180.
		if (chapter > 1) player.Drag(780f, 320f, 780f - 300f * (chapter - 1), 320f);
		player.Wait(3f);
		Then(() => Click("Chapter" + chapter), "scene LevelSelection");
		player.Wait(0.5f);
	}

	public string Screen() { return player.Show(); }

	// The line of the screen that shows the named object.
	public string Line(string name) { return Screen().Split('\n').FirstOrDefault(l => l.StartsWith(name + " (")); }

	// The cell at a board point.
	public static CellBase Cell(float x, float y)
	{
		return Engine.AllObjects().Select(g => g.GetComponent<CellBase>())
			.First(c => c != null && (c.transform.position - new Vector3(x, y, 0f)).magnitude < 0.1f);
	}

	public GameObject Find(string name) { return Engine.AllObjects().FirstOrDefault(g => g.name == name); }

	public void Click(string name)
	{
		string line = Line(name);
		Assert.True(line != null, name + " is not on the screen:\n" + Screen());
		// Takes the text between the parentheses, such as "180, 370", and splits it at the comma;
		// float.Parse accepts the leading space.
		string[] xy = line.Substring(line.IndexOf('(') + 1, line.IndexOf(')') - line.IndexOf('(') - 1).Split(',');
		player.Click(float.Parse(xy[0]), float.Parse(xy[1]));
	}

	public void NoErrors() { Assert.Empty(Engine.exceptions); }
}
