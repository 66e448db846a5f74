// Stand-in for UnityEngine's screen elements, assets, sound, animation and platform services (Unity is not
// available here): GUITexture, GUIText, TextMesh, Renderer, Resources (read from the game's Resources folder),
// PlayerPrefs (kept in a file), AudioSource (prints a line per sound started or stopped: the speaker's stand-in),
// Animation with clip events, ParticleSystem, Input (fed by the player), Application and Debug. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { }
	public class Material : Object { public Color color = Color.white; }
	public class Font : Object { public Material material = new Material(); }
	public class TextAsset : Object
	{
		public string text;
		public override string ToString() { return text; }
	}
	public class AudioClip : Object { public float length; }
	public class GUISkin : Object { }
	public enum TextAnchor { UpperLeft, MiddleCenter = 4 }

	public class GUIElement : Behaviour
	{
		// The element's rectangle in screen pixels.
		public virtual Rect GetScreenRect() { return new Rect(0f, 0f, 0f, 0f); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// Unity's formula: the viewport position and scale of the transform, plus the pixel inset.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2f + pixelInset.x, p.y * Screen.height - h / 2f + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Material material = new Material();
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public int fontSize = 24;
		public Vector2 pixelOffset;

		// An estimate of the text's box: half a font size a character, one font size a line.
		public override Rect GetScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			float w = lines.Max(l => l.Length) * fontSize * 0.5f, h = lines.Length * fontSize;
			Vector3 p = transform.position;
			float x = p.x * Screen.width + pixelOffset.x, y = p.y * Screen.height + pixelOffset.y;
			int a = (int)anchor;
			x -= (a % 3) * w / 2f;
			y -= (2 - a / 3) * h / 2f;
			return new Rect(x, y, w, h);
		}
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Bounds are the size field scaled by the world scale around the position, while Unity
		/// takes them from the mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public Color startColor = Color.white;
		/// <summary>
		/// Play and Pause do nothing in this stub; Unity starts and pauses the particles.
		/// </summary>
		public void Play() { }
		public void Pause() { }
	}

	// ---- sound ----
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float endsAt = -1f;

		public bool isPlaying { get { return endsAt >= 0f && (loop || Time.time < endsAt); } }
		public void Play()
		{
			if (clip == null) return;
			endsAt = Time.time + clip.length;
			Engine.output.WriteLine("sound play " + clip.name + (loop ? " (loop)" : ""));
		}
		public void Stop()
		{
			if (endsAt >= 0f && clip != null) Engine.output.WriteLine("sound stop " + clip.name);
			endsAt = -1f;
		}
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot != null) Engine.output.WriteLine("sound play " + oneShot.name);
		}
	}

	// ---- animation: named clips whose events are sent to the object when reached ----
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float time;
		public float speed = 1f;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states;

		Dictionary<string, AnimationState> States
		{
			get {
				if (states == null) {
					states = new Dictionary<string, AnimationState>();
					foreach (AnimationClip c in clips.Concat(clip == null ? new AnimationClip[0] : new[] { clip }))
						states[c.name] = new AnimationState { clip = c };
				}
				return states;
			}
		}

		public void AddClip(AnimationClip c, string newName) { c.name = newName; clips.Add(c); states = null; }
		public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }
		public IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
		public bool isPlaying { get { return States.Values.Any(s => s.playing); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in States.Values) other.playing = false;
			s.time = 0f;
			s.playing = true;
			Fire(s, -1f, 0f);
			return true;
		}

		void Start() { if (playAutomatically && clip != null && !isPlaying) Play(); }

		void Update()
		{
			foreach (AnimationState s in States.Values.ToList()) {
				if (!s.playing || s.speed == 0f) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				if (s.time >= s.length) { s.time = s.length; s.playing = false; }
				Fire(s, from, s.time);
			}
		}

		void Fire(AnimationState s, float from, float to)
		{
			// Events without a receiver are dropped silently, while Unity logs an error for them;
			// no event parameter is passed here.
			foreach (AnimationEvent e in s.clip.events)
				if (e.time > from && e.time <= to) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
		}
	}

	// ---- assets ----
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Clear() { loaded.Clear(); }

		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object found;
			if (loaded.TryGetValue(key, out found)) return found;
			found = Read(path, type);
			if (found != null) { found.name = Path.GetFileName(path); loaded[key] = found; }
			return found;
		}

		static Object Read(string path, Type type)
		{
			foreach (string file in Directory.Exists(Path.GetDirectoryName(Path.Combine(root, path)))
				? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(root, path)), Path.GetFileName(path) + ".*") : new string[0]) {
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if ((ext == ".xml" || ext == ".txt") && type.IsAssignableFrom(typeof(TextAsset)))
					return new TextAsset { text = File.ReadAllText(file) };
				if (ext == ".png" && type.IsAssignableFrom(typeof(Texture2D))) {
					byte[] png = File.ReadAllBytes(file);
					return new Texture2D { width = BigEndian(png, 16), height = BigEndian(png, 20) };
				}
				if (ext == ".wav" && type.IsAssignableFrom(typeof(AudioClip))) {
					byte[] wav = File.ReadAllBytes(file);
					int byteRate = BitConverter.ToInt32(wav, 28);
					return new AudioClip { length = byteRate == 0 ? 0f : (wav.Length - 44) / (float)byteRate };
				}
				if (ext == ".ttf" && type.IsAssignableFrom(typeof(Font)))
					return new Font();
			}
			return null;
		}

		static int BigEndian(byte[] b, int at) { return b.Length < at + 4 ? 0 : (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	// Kept in a file across runs; a test may point `path` elsewhere and DeleteAll.
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		public static void Reload() { values = null; }
		/// <summary>
		/// A stored value that is not a number makes int.Parse throw here, while Unity returns the
		/// default for a key of another type.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value)); }
	}

	// ---- platform ----
	public static class Input
	{
		static Vector3 position;
		static bool pressed, wasPressed, nextPressed;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

		// Fed by the player: the pointer and button state that the next frame sees.
		public static void SetMouse(Vector3 screen, bool down) { position = screen; nextPressed = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) nextKeys.Add(key); else nextKeys.Remove(key); }

		internal static void BeginFrame()
		{
			wasPressed = pressed; pressed = nextPressed;
			lastKeys.Clear(); lastKeys.UnionWith(keys);
			keys.Clear(); keys.UnionWith(nextKeys);
		}
		internal static void Reset() { pressed = wasPressed = nextPressed = false; keys.Clear(); lastKeys.Clear(); nextKeys.Clear(); }

		public static Vector3 mousePosition { get { return position; } }
		/// <summary>
		/// Only button 0 is ever down in this stub, whereas Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to Android and never the editor, whatever the host, and systemLanguage is a
		/// settable field; Unity reports the running platform and the device's language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
			Engine.quitRequested = true;
		}
		/// <summary>
		/// Prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.output.WriteLine("open URL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.WriteLine(message); }
	}
}
