// Stand-in for the Unity player's runtime (Unity is not available here): the object registry, the frame loop
// (Awake, OnEnable, Start, Update, coroutines, LateUpdate, physics, Destroy), scene loading from a registry
// that the player fills, Instantiate's cloning, messages, and Unity's own OnMouseDown / OnMouseUp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameTime = 1f / 30f;
		public static TextWriter output = Console.Out;
		public static TextWriter log = Console.Error;
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static event Action<string> SceneLoaded;
		public static bool quitRequested;

		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<float, Object>> delayed = new List<KeyValuePair<float, Object>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static string pendingLevel;
		static int building;
		static GameObject[] mouseTargets = new GameObject[2];
		internal static int loadedLevel;

		class Routine { public MonoBehaviour owner; public IEnumerator it; public float until; public Coroutine handle, waitFor; }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		// Prefabs are not part of any scene: they are never awoken, found or destroyed by a level load.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants()) { t.gameObject.isPrefab = true; objects.Remove(t.gameObject); }
			return go;
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			objects.Clear(); routines.Clear(); delayed.Clear(); destroyQueue.Clear();
			exceptions.Clear(); pendingLevel = null; mouseTargets = new GameObject[2]; quitRequested = false;
			Time.time = 0f;
			Input.Reset();
			Resources.Clear();
			Physics.Reset();
		}

		public static void Start(string scene)
		{
			Reset();
			LoadLevelNow(scene);
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static void ApplicationPause(bool pause) { SendToAll("OnApplicationPause", pause); }

		/// <summary>
		/// Every frame lasts exactly frameTime, so Time.deltaTime is fixed, unlike Unity's measured
		/// frame time. Physics.Step also runs after LateUpdate here, whereas Unity steps physics
		/// before Update.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = frameTime;
			Input.BeginFrame();
			MouseEvents();
			foreach (Behaviour b in LiveBehaviours())
				if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			StepRoutines();
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "LateUpdate");
			Physics.Step();
			Time.time += frameTime;
			foreach (var d in delayed.Where(d => d.Key <= Time.time).ToList()) { delayed.Remove(d); destroyQueue.Add(d.Value); }
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		static List<Behaviour> LiveBehaviours()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
		}

		static void Call(Component c, string method)
		{
			if (c.destroyed) return;
			object r = Messages.Call(c, method, Messages.NoValue);
			if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptions.Add(e);
			log.WriteLine(e);
		}

		// ---- registry and lifecycle ----
		internal static void Register(GameObject g) { objects.Add(g); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
		}

		public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found = type == typeof(GameObject) ? SceneObjects().Cast<Object>()
				: SceneObjects().SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>();
			List<Object> list = found.ToList();
			Array array = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) array.SetValue(list[i], i);
			return (Object[])array;
		}

		static bool Live(GameObject g) { return building == 0 && !g.isPrefab && !g.destroyed && g.activeInHierarchy; }

		internal static void Added(Component c) { if (Live(c.gameObject)) Awaken(c); }

		static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Call(c, "Awake");
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.destroyed) Call(c, "OnEnable");
		}

		static void AwakenHierarchy(GameObject root)
		{
			foreach (Transform t in root.transform.SelfAndDescendants().ToList())
				if (Live(t.gameObject))
					foreach (Component c in t.gameObject.components.ToList()) Awaken(c);
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (building > 0 || g.isPrefab) return;
			bool now = g.activeInHierarchy;
			if (was == now) return;
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
				foreach (Component c in t.gameObject.components.ToList()) {
					Behaviour b = c as Behaviour;
					if (now && t.gameObject.activeInHierarchy) {
						if (!c.awoken) Awaken(c);
						else if (b != null && b.enabled) Call(c, "OnEnable");
					} else if (!now && c.awoken) {
						if (b != null && b.enabled) Call(c, "OnDisable");
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
					}
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.awoken && Live(b.gameObject)) Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0f) delayed.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		/// <summary>
		/// Only OnDestroy is called on awoken components. Unity first calls OnDisable on an enabled
		/// behaviour of an active object, and this stub skips that call.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			Component comp = obj as Component;
			if (comp != null) {
				if (comp.awoken) Call(comp, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			GameObject g = obj as GameObject;
			if (g == null) { obj.destroyed = true; return; }
			foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToList()) {
				foreach (Component c in t.gameObject.components)
					if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
			routines.RemoveAll(r => r.owner.destroyed);
			for (int i = 0; i < 2; i++) if (mouseTargets[i] != null && mouseTargets[i].destroyed) mouseTargets[i] = null;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (g != null) g.transform.root.gameObject.dontDestroy = true;
		}

		// ---- scenes ----
		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void LoadLevelNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				log.WriteLine("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.Where(g => g.transform.parentTransform == null && !g.dontDestroy).ToList()) DestroyNow(g);
			building++;
			try { build(); } finally { building--; }
			loadedLevel = sceneNames.IndexOf(name);
			foreach (GameObject g in objects.Where(g => g.transform.parentTransform == null).ToList()) AwakenHierarchy(g);
			SendToAll("OnLevelWasLoaded", loadedLevel);
			if (SceneLoaded != null) SceneLoaded(name);
		}

		internal static void SendToAll(string method, object value)
		{
			foreach (GameObject g in SceneObjects()) g.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.gameObject : original as GameObject;
			// Only GameObjects and components can be cloned here, and anything else throws.
			// Unity's Instantiate also clones other objects, such as materials or
			// ScriptableObjects.
			if (source == null) throw new ArgumentException("Instantiate: only GameObjects and components are cloned here");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Transform> sources = source.transform.SelfAndDescendants().ToList();
			foreach (Transform t in sources) {
				GameObject src = t.gameObject;
				GameObject dst = new GameObject(src == source ? src.name + "(Clone)" : src.name, true);
				dst.tag = src.tag; dst.layer = src.layer; dst.activeSelf = src.activeSelf;
				map[src] = dst;
				foreach (Component c in src.components) {
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.owner = dst;
					dst.components.Add(copy);
					map[c] = copy;
				}
			}
			foreach (Transform t in sources)
				foreach (Component c in t.gameObject.components) CopyFields(c, map[c], map);
			GameObject root = (GameObject)map[source];
			root.transform.parentTransform = null;
			if (position.HasValue) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation.Value; }
			else { root.transform.localPosition = source.transform.position; root.transform.localRotation = source.transform.rotation; }
			foreach (Transform t in sources) objects.Add((GameObject)map[t.gameObject]);
			AwakenHierarchy(root);
			return asComponent != null ? (Object)map[asComponent] : root;
		}

		static readonly Assembly stubs = typeof(Object).Assembly;

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// Private fields of types in the stubs' own assembly are copied even without
					// SerializeField, which Unity would not copy. Types outside that assembly
					// follow Unity's rule of public fields or SerializeField.
					if (t.Assembly != stubs && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value;
					if (CloneValue(f.GetValue(src), f.FieldType, map, out value)) f.SetValue(dst, value);
				}
		}

		static bool CloneValue(object value, Type type, Dictionary<object, object> map, out object result)
		{
			result = value;
			// A null field whose type is a Serializable class stays null in the clone. Unity's
			// serializer gives such a field a new instance instead.
			if (value == null || value is string || type.IsPrimitive || type.IsEnum) return true;
			if (value is Object) { object mapped; if (map.TryGetValue(value, out mapped)) result = mapped; return true; }
			if (type.IsValueType) return true;
			if (value is Array) {
				Array a = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e;
					if (CloneValue(a.GetValue(i), type.GetElementType(), map, out e)) copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)value, copy = (IList)Activator.CreateInstance(type);
				Type element = type.GetGenericArguments()[0];
				foreach (object item in list) { object e; CloneValue(item, element, map, out e); copy.Add(e); }
				result = copy;
				return true;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate)) {
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				ConstructorInfo ctor = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) copy = ctor.Invoke(null);
				CopyFields(value, copy, map);
				result = copy;
				return true;
			}
			return false;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			Routine r = new Routine { owner = owner, it = it, handle = new Coroutine() };
			if (Step(r)) routines.Add(r);
			return r.handle;
		}

		static bool Step(Routine r)
		{
			bool more;
			try { more = r.it.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { r.handle.done = true; return false; }
			object current = r.it.Current;
			r.until = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0f;
			r.waitFor = current as Coroutine;
			if (current is IEnumerator) r.waitFor = StartCoroutine(r.owner, (IEnumerator)current);
			return true;
		}

		static void StepRoutines()
		{
			foreach (Routine r in routines.ToList()) {
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Time.time + frameTime * 0.5f < r.until || (r.waitFor != null && !r.waitFor.done)) continue;
				if (!Step(r)) routines.Remove(r);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		// ---- Unity's own mouse messages: OnMouseDown, OnMouseDrag, OnMouseUp to what is under the pointer; as Unity's
		// SendMouseEvents, the GUI element hit and the collider hit each get them ----
		static void MouseEvents()
		{
			// Unity's OnMouseEnter, OnMouseOver and OnMouseExit are never sent by this stub.
			for (int i = 0; i < 2; i++) {
				if (Input.GetMouseButtonDown(0)) {
					mouseTargets[i] = Hit(Input.mousePosition, i == 0);
					if (mouseTargets[i] != null) mouseTargets[i].SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				} else if (Input.GetMouseButton(0) && mouseTargets[i] != null)
					mouseTargets[i].SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
				if (Input.GetMouseButtonUp(0) && mouseTargets[i] != null) {
					GameObject target = mouseTargets[i];
					mouseTargets[i] = null;
					target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
					if (Hit(Input.mousePosition, i == 0) == target) target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// The GUI element (highest z first, as Unity's GUILayer finds it) or the collider (as its mouse raycast finds it) under a screen point.
		static GameObject Hit(Vector3 screen, bool gui)
		{
			if (gui) {
				GUIElement element = SceneObjects().SelectMany(g => g.components.OfType<GUIElement>())
					.Where(e => e.enabled && e.gameObject.layer != 2 && e.HitTest(screen)).OrderByDescending(e => e.transform.position.z).FirstOrDefault();
				return element == null ? null : element.gameObject;
			}
			foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth)) {
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(screen), out hit, Mathf.Infinity, cam.cullingMask)) return hit.collider.gameObject;
			}
			return null;
		}
	}

	// SendMessage and friends: the named method on every component, public or not, the most derived declaration first.
	internal static class Messages
	{
		internal static readonly object NoValue = new object();
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		static MethodInfo Find(Type type, string name, object value)
		{
			string key = type.FullName + ":" + name + ":" + (value == NoValue ? "-" : value == null ? "null" : value.GetType().FullName);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType) {
				MethodInfo[] methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				if (value == NoValue)
					found = methods.FirstOrDefault(m => m.GetParameters().Length == 0) ?? methods.FirstOrDefault();
				else
					found = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value))
						?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			cache[key] = found;
			return found;
		}

		static bool Accepts(Type parameter, object value)
		{
			return value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value);
		}

		// Calls the method if the component has it; returns what it returned (an IEnumerator for a coroutine).
		internal static object Call(Component c, string name, object value)
		{
			MethodInfo m;
			return Invoke(c, name, value, out m);
		}

		static object Invoke(Component c, string name, object value, out MethodInfo m)
		{
			m = Find(c.GetType(), name, value);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value == NoValue ? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) : value };
			try { return m.Invoke(c, args); }
			catch (Exception e) { Engine.Report(e); return null; }
		}

		internal static void Send(GameObject g, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (g.activeInHierarchy || g.isPrefab)
				foreach (MonoBehaviour c in g.components.OfType<MonoBehaviour>().ToList()) {
					if (c.destroyed) continue;
					MethodInfo m;
					object r = Invoke(c, name, value, out m);
					if (m == null) continue;
					received = true;
					if (r is IEnumerator) Engine.StartCoroutine(c, (IEnumerator)r);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver! (" + g.name + ")");
		}

		internal static void Broadcast(GameObject g, string name, object value, SendMessageOptions options)
		{
			// The options argument is ignored and every object gets DontRequireReceiver, so a
			// missing receiver is never reported. Unity's BroadcastMessage with RequireReceiver
			// logs an error in that case.
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy) Send(t.gameObject, name, value, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Upwards(GameObject g, string name, object value, SendMessageOptions options)
		{
			// As in Broadcast, the options argument is ignored, unlike Unity's SendMessageUpwards,
			// which logs an error under RequireReceiver when nothing receives the message.
			for (Transform t = g.transform; t != null; t = t.parent) Send(t.gameObject, name, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
}
