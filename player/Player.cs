// The example that does the Unity player's part: it fills the engine stand-in's scene registry (Scenes*.cs),
// starts "Splash" on a 960 x 640 screen, runs frames at a fixed step, turns typed commands into touches and keys,
// and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	public readonly TextWriter output;

	public Player(TextWriter output)
	{
		this.output = output;
		Engine.output = output;
		Engine.SetScreen(Kit.ScreenWidth, Kit.ScreenHeight);
		Engine.SceneLoaded -= Loaded;
		Engine.SceneLoaded += Loaded;
		Scenes.Register();
	}

	void Loaded(string scene) { output.WriteLine("scene " + scene); }

	public void Start() { Engine.Start("Splash"); }

	public bool quit { get { return Engine.quitRequested; } }

	public void Click(float x, float y)
	{
		Touch(new Vector3(x, y, 0f), true);
		Touch(new Vector3(x, y, 0f), false);
	}

	public void Drag(float x1, float y1, float x2, float y2)
	{
		Touch(new Vector3(x1, y1, 0f), true);
		for (int i = 1; i <= 8; i++) Touch(Vector3.Lerp(new Vector3(x1, y1, 0f), new Vector3(x2, y2, 0f), i / 8f), true);
		Touch(new Vector3(x2, y2, 0f), false);
	}

	void Touch(Vector3 at, bool down)
	{
		Input.SetMouse(at, down);
		Engine.Frame();
	}

	public void Wait(float seconds) { Engine.Run(seconds); }

	public void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		Input.SetKey(KeyCode.Escape, false);
		Engine.Frame();
	}

	public void Home()
	{
		Engine.ApplicationPause(true);
		Engine.Frame();
		Engine.ApplicationPause(false);
		Engine.Frame();
	}

	// One line a visible thing: its object's name, its screen position in pixels, and its text, texture or sprite.
	public string Show()
	{
		List<KeyValuePair<Vector3, string>> lines = new List<KeyValuePair<Vector3, string>>();
		foreach (GameObject g in Engine.AllObjects().Where(o => o.activeInHierarchy)) {
			Renderer r = g.GetComponent<Renderer>();
			if (r != null && !r.enabled) continue;
			foreach (Component c in g.GetComponents<Component>()) {
				string what = Describe(c);
				if (what == null) continue;
				Vector3 at = c is GUIElement ? Center(((GUIElement)c).GetScreenRect()) : OnScreen(g);
				if (at.x < 0f || at.y < 0f || at.x > Screen.width || at.y > Screen.height) continue;
				lines.Add(new KeyValuePair<Vector3, string>(at, g.name + "\t(" + Mathf.RoundToInt(at.x) + ", " + Mathf.RoundToInt(at.y) + ") " + what));
			}
		}
		// Many alike things (the seeds flowing along a tentacle) make one line: NAME xN what.
		List<string> sorted = lines.OrderByDescending(l => Mathf.RoundToInt(l.Key.y)).ThenBy(l => l.Key.x).Select(l => l.Value).ToList();
		Func<string, string> alike = l => l.Split('\t')[0] + l.Substring(l.IndexOf(')', l.IndexOf('\t')) + 1);
		Dictionary<string, int> counts = sorted.GroupBy(alike).ToDictionary(a => a.Key, a => a.Count());
		HashSet<string> shown = new HashSet<string>();
		return string.Join("\n", sorted.Where(l => counts[alike(l)] <= 8 || shown.Add(alike(l)))
			.Select(l => counts[alike(l)] > 8 ? alike(l).Insert(l.IndexOf('\t'), " x" + counts[alike(l)]) : l.Replace('\t', ' ')));
	}

	static string Describe(Component c)
	{
		if (c is GUITexture) {
			GUITexture t = (GUITexture)c;
			if (!t.enabled || t.color.a <= 0f || t.texture == null) return null;
			bool tinted = t.color.r != 0.5f || t.color.g != 0.5f || t.color.b != 0.5f;
			return "[" + t.texture.name + "]" + (tinted ? " tinted " + new Vector3(t.color.r, t.color.g, t.color.b) : "");
		}
		if (c is GUIText) return ((GUIText)c).enabled && ((GUIText)c).text != "" ? Quote(((GUIText)c).text) : null;
		if (c is TextMesh) return ((TextMesh)c).text != "" ? Quote(((TextMesh)c).text) : null;
		if (c is tk2dTextMesh) return ((tk2dTextMesh)c).text != "" ? Quote(((tk2dTextMesh)c).text) : null;
		// A sprite scaled to nothing (a tentacle not sent out) is not drawn.
		if (c is tk2dSprite) return Mathf.Abs(c.transform.lossyScale.x) < 0.0001f ? null : "<" + ((tk2dSprite)c).GetCurrentSpriteDef().name + ">";
		return null;
	}

	static string Quote(string text) { return "\"" + text.Replace("\n", "\\n") + "\""; }

	static Vector3 Center(Rect r) { return new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0f); }

	// Where the first camera that sees the object's layer shows it.
	static Vector3 OnScreen(GameObject g)
	{
		Camera cam = Camera.allCameras.OrderByDescending(c => c.depth).FirstOrDefault(c => (c.cullingMask & (1 << g.layer)) != 0);
		return cam == null ? new Vector3(-1f, -1f, 0f) : cam.WorldToScreenPoint(g.transform.position);
	}

	// Runs one typed command; false when the player should stop.
	public bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		try {
			switch (w[0]) {
				case "click": Click(f(1), f(2)); break;
				case "drag": Drag(f(1), f(2), f(3), f(4)); break;
				case "wait": Wait(f(1)); break;
				case "key": if (w[1] == "escape") Escape(); else output.WriteLine("unknown key " + w[1]); break;
				case "home": Home(); break;
				case "show": output.WriteLine(Show()); break;
				case "quit": return false;
				default: output.WriteLine("commands: click X Y | drag X1 Y1 X2 Y2 | wait S | key escape | home | show | quit"); break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			output.WriteLine("bad command: " + line);
		}
		return !quit;
	}

	public static void Main(string[] args)
	{
		Player player = new Player(Console.Out);
		player.Start();
		string line;
		while (!player.quit && (line = Console.ReadLine()) != null)
			if (!player.Command(line)) break;
		if (player.quit) Console.Out.WriteLine("quit");
	}
}
