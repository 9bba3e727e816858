// Stand-in for the Unity player loop: scenes built by the host's builders, frames at a fixed
// rate on game time, timers, coroutines, destruction and the input and physics events that the
// host delivers. No renderer and no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Host runs the scripts from outside. Run steps whole frames of game time, while Key, Tap and
	/// Trigger each add one event and then run a single frame, so any input lasts exactly one
	/// frame. Each frame runs pending Start calls, every Update, the coroutines, and due Invoke
	/// timers, then end-of-frame coroutines, due destructions and any requested scene load.
	/// Collisions reach scripts only when Trigger reports them, where Unity's physics finds them
	/// itself.
	/// </summary>
	public static class Host {
		public const float FrameTime = 1f / 60f;

		internal class Timer {
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool loading;
		static string nextScene;

		/// <summary>The server that WWW sends every request to (path and query kept); none: the URL itself.</summary>
		public static string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		/// <summary>The folder behind Application.persistentDataPath.</summary>
		public static string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cricket-league-data");
		public static bool offline;
		public static bool quit;
		public static string sceneName = "";
		/// <summary>Exceptions thrown by scripts: logged and passed over, as Unity does.</summary>
		public static List<Exception> errors = new List<Exception>();

		public static void AddScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Destroys every object and clears the clock, the input and the saved state read from disk.</summary>
		public static void Reset() {
			DestroyAll(true);
			timers.Clear();
			coroutines.Clear();
			doomed.Clear();
			errors.Clear();
			nextScene = null;
			quit = offline = false;
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Load();
			AudioListener.pause = false;
		}

		public static void LoadScene(string name) { nextScene = name; }

		/// <summary>Loads a scene at once, as at the end of a frame.</summary>
		public static void Start(string name) {
			nextScene = name;
			EndOfFrame();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int f = 0; f < frames && !quit; f++) {
				Frame();
			}
		}

		public static void Key(KeyCode key) {
			Input.keys.Add(key);
			Frame();
		}

		public static void Tap() {
			Input.tapped = true;
			Frame();
		}

		/// <summary>The physics engine's report: OBJECT entered OTHER's trigger; both hear of it.</summary>
		public static void Trigger(GameObject obj, GameObject other) {
			var a = obj.GetComponent<Collider2D>();
			var b = other.GetComponent<Collider2D>();
			if (a && b && a.enabled && b.enabled) {
				foreach (var m in obj.GetComponents<MonoBehaviour>()) {
					Call(m, "OnTriggerEnter2D", b);
				}
				foreach (var m in other.GetComponents<MonoBehaviour>()) {
					Call(m, "OnTriggerEnter2D", a);
				}
			}
			Frame();
		}

		public static void Frame() {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (var b in behaviours.ToArray()) {
				if (!b.dead && b.awoken && !b.started && b.isActiveAndEnabled) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in behaviours.ToArray()) {
				if (!b.dead && b.started && b.isActiveAndEnabled) {
					Call(b, "Update");
				}
			}
			foreach (var co in coroutines.ToArray()) {
				if (!(co.waiting is WaitForEndOfFrame)) {
					Step(co);
				}
			}
			foreach (var t in timers.Where(t => t.due <= Time.time + 1e-4f).ToArray()) {
				if (t.repeat < 0) {
					timers.Remove(t);
				} else {
					t.due += Math.Max(t.repeat, FrameTime);
				}
				if (!t.target.dead) {
					Call(t.target, t.method);
				}
			}
			EndOfFrame();
		}

		static void EndOfFrame() {
			foreach (var co in coroutines.Where(c => c.waiting is WaitForEndOfFrame).ToArray()) {
				Step(co);
			}
			foreach (var d in doomed.Where(d => d.due <= Time.time + 1e-4f).ToArray()) {
				doomed.Remove(d);
				DestroyNow(d.obj);
			}
			Input.Clear();
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				DestroyAll(false);
				sceneName = name;
				loading = true;
				try {
					scenes[name]();
				} finally {
					loading = false;
				}
				foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) {
					AwakeTree(go);
				}
				EndOfFrame();
			}
			if (quit) {
				DestroyAll(true);
			}
		}

		static void DestroyAll(bool kept) {
			foreach (var go in objects.Where(o => o.transform.parent == null && (kept || !o.keep)).ToArray()) {
				DestroyNow(go);
			}
		}

		internal static void Call(MonoBehaviour b, string message, params object[] args) {
			try {
				b.Send(message, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		public static void Report(Exception e) {
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static void Awake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static void AwakeTree(GameObject go) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) {
				Awake(b);
			}
			foreach (var child in go.transform.children.ToArray()) {
				AwakeTree(child.gameObject);
			}
		}

		internal static void AddTimer(MonoBehaviour target, string method, float time, float repeat) {
			timers.Add(new Timer { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		/// <summary>Runs a coroutine up to its next yield; it then waits a frame, for a WWW, or for the end of the frame.</summary>
		internal static void Step(Coroutine co) {
			coroutines.Remove(co);
			if (co.owner.dead) {
				return;
			}
			try {
				if (co.routine.MoveNext()) {
					co.waiting = co.routine.Current;
					coroutines.Add(co);
				}
			} catch (Exception e) {
				Report(e);
			}
		}

		internal static void Destroy(Object obj, float t) {
			if (!ReferenceEquals(obj, null)) {
				doomed.Add((obj, Time.time + t));
			}
		}

		static void DestroyNow(Object obj) {
			if (obj.dead) {
				return;
			}
			if (obj is GameObject go) {
				foreach (var child in go.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				foreach (var c in go.components.ToArray()) {
					DestroyNow(c);
				}
				go.destroyed = true;
				go.transform.SetParent(null);
				objects.Remove(go);
				return;
			}
			obj.destroyed = true;
			if (obj is MonoBehaviour b) {
				behaviours.Remove(b);
				timers.RemoveAll(t => t.target == b);
				if (b.awoken) {
					Call(b, "OnDestroy");
				}
			}
		}

		/// <summary>Copies a GameObject with its children and components; references inside the copy point at the copy.</summary>
		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map) {
			var pairs = new List<(Component from, Component to)>();
			GameObject copy = CloneTree(source, map, pairs);
			foreach (var (from, to) in pairs) {
				for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Of a Transform, only its position and localScale fields carry over to
						// the copy, where Unity's Instantiate copies the whole transform. A field
						// holding a list or another plain class object is skipped and keeps the
						// new component's default, where Unity copies serialized ones.
						if (t == typeof(MonoBehaviour) || t == typeof(Transform) && f.Name != "position" && f.Name != "localScale") {
							continue;
						}
						object value = f.GetValue(from);
						if (value is Object o && map.TryGetValue(o, out Object mapped)) {
							value = mapped;
						} else if (value is Array array) {
							value = array.Clone();
						} else if (value != null && !(value is Object) && !(value is string) && !f.FieldType.IsValueType) {
							continue;
						}
						f.SetValue(to, value);
					}
				}
			}
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			var copy = new GameObject(source.name) { active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			pairs.Add((source.transform, copy.transform));
			foreach (var c in source.components.Skip(1)) {
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				if (cc is MonoBehaviour b) {
					behaviours.Add(b);
				}
				map[c] = cc;
				pairs.Add((c, cc));
			}
			foreach (var child in source.transform.children) {
				CloneTree(child.gameObject, map, pairs).transform.SetParent(copy.transform);
			}
			return copy;
		}

		/// <summary>Marks a GameObject as an asset (a prefab): never found, started or updated, only copied.</summary>
		public static void MakePrefab(GameObject go) { go.asset = true; }

		public static IEnumerable<GameObject> Roots() { return objects.Where(o => o.transform.parent == null).ToArray(); }

		public static IEnumerable<GameObject> Active() { return objects.Where(o => o.activeInHierarchy).ToArray(); }
	}

	public static class Time {
		public static int frameCount;
		public static float time;
		public static float timeScale = 1;
		/// <summary>
		/// Each frame advances by a fixed sixtieth of a second scaled by timeScale, where Unity's
		/// deltaTime follows the real length of each frame.
		/// </summary>
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }

		internal static void Reset() {
			frameCount = 0;
			time = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool tapped;

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 can ever report a press here, where Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return tapped && button == 0; }

		internal static void Clear() {
			keys.Clear();
			tapped = false;
		}
	}

	public class WaitForEndOfFrame { }
}
