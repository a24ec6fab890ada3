// Stand-in for Unity's player loop, driven by the host: scenes, frames of 1/60 s, messages found by
// name, coroutines, end-of-frame destroys, collisions; plus Time and the touch Input the host feeds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static HashSet<long> touching = new HashSet<long>();
		static string pendingLoad;
		internal static bool building;
		internal static int frame;

		public static event Action<string> SceneLoaded;
		public static string CurrentScene { get; private set; }

		public static IEnumerable<GameObject> Objects {
			get {
				var list = new List<GameObject>();
				foreach (GameObject go in all) if (!go.prefab) list.Add(go);
				return list;
			}
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Console.WriteLine("Scene '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in all.ToArray())
				if (!go.destroyed && !go.prefab && go.transform.parent_ is null && !go.kept) DestroyNow(go);
			CurrentScene = name;
			int mark = Object.LastId;
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject go in all.ToArray())
				if (go.id > mark && !go.destroyed && !go.prefab && go.activeInHierarchy) AwakeObject(go);
			FlushDestroys();
			if (SceneLoaded != null) SceneLoaded(name);
		}

		internal static void QueueLoad(string name) { pendingLoad = name; }

		public static GameObject MakePrefab(GameObject root) {
			root.prefab = true;
			foreach (Transform child in root.transform.children) MakePrefab(child.gameObject);
			return root;
		}

		public static void Wait(float seconds) {
			int frames = Math.Max(1, (int)Math.Ceiling(seconds * 60 - 1e-3));
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame() {
			frame++;
			Input.NextFrame();
			for (int pass = 0; pass < 10; pass++) {
				bool any = false;
				foreach (MonoBehaviour m in Behaviours()) {
					if (m.started || !Alive(m)) continue;
					m.started = true;
					any = true;
					Send(m, "Start");
				}
				if (!any) break;
			}
			RaycastHit hit;
			Camera cam = Camera.main;
			if (Input.GetMouseButtonDown(0) && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
				SendAll(hit.collider.gameObject, "OnMouseDown", null);
			foreach (MonoBehaviour m in Behaviours()) if (m.started && Alive(m)) Send(m, "Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (!Alive(co.owner, false)) co.done = true;
				else if (co.frame < frame && Time.now >= co.resumeAt - 1e-6) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			// Collisions are handled after Update and the coroutines; in Unity the physics step
			// and OnCollisionEnter come before Update in a frame.
			Collisions();
			FlushDestroys();
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
		}

		static bool Alive(Behaviour b, bool needEnabled = true) {
			return !b.destroyed && !b.gameObject_.destroyed && b.gameObject_.activeInHierarchy && (b.enabled || !needEnabled);
		}

		static List<MonoBehaviour> Behaviours() {
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in all)
				if (!go.prefab && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour m && m.awoken && m.enabled) list.Add(m);
			return list;
		}

		internal static void Run(Action action) {
			try {
				action();
			} catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		static MethodInfo Method(Type type, string name) {
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo mi;
			if (methods.TryGetValue(key, out mi)) return mi;
			for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { mi = m; break; }
			return methods[key] = mi;
		}

		internal static void Send(MonoBehaviour m, string message, object arg = null) {
			MethodInfo mi = Method(m.GetType(), message);
			if (mi != null) Run(() => mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { arg } : null));
		}

		static void SendAll(GameObject go, string message, object arg) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && m.awoken && !go.destroyed) Send(m, message, arg);
		}

		internal static void AwakeComponent(Component c) {
			c.awoken = true;
			Run(c.OnAwake);
		}

		static void AwakeObject(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (!c.awoken && !c.destroyed && !go.destroyed && go.activeInHierarchy) AwakeComponent(c);
		}

		internal static void AwakeTree(GameObject go) {
			if (go.prefab || go.destroyed || !go.activeInHierarchy) return;
			AwakeObject(go);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject_);
		}

		internal static void ActiveChanged(GameObject go) {
			if (building || go.prefab) return;
			if (go.activeInHierarchy) AwakeTree(go);
			else foreach (Coroutine co in coroutines) if (!co.owner.gameObject_.activeInHierarchy) co.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject_.activeInHierarchy) {
				Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co) {
			bool more = false;
			Run(() => more = co.routine.MoveNext());
			if (!more) {
				co.done = true;
				return;
			}
			// Only WaitForSeconds delays the coroutine; any other yielded value, including a
			// Coroutine or a nested IEnumerator, resumes it next frame, whereas Unity waits for a
			// yielded coroutine to finish.
			var wait = co.routine.Current as WaitForSeconds;
			co.frame = frame;
			co.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
		}

		internal static void QueueDestroy(Object obj, float delay) {
			if (obj is null) return;
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
		}

		static void FlushDestroys() {
			for (int i = 0; i < destroys.Count;) {
				if (destroys[i].Value <= Time.now + 1e-6) {
					Object o = destroys[i].Key;
					destroys.RemoveAt(i);
					DestroyNow(o);
				} else i++;
			}
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject_);
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				all.Remove(go);
				if (!(go.transform.parent_ is null)) go.transform.parent_.children.Remove(go.transform);
			} else if (o is Component c) {
				// Destroying a Transform is silently ignored here; Unity refuses it with a logged
				// error.
				if (c is Transform) return;
				if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
				c.destroyed = true;
				c.gameObject_.components.Remove(c);
			} else o.destroyed = true;
		}

		// After the Updates: pairs of enabled boxes that begin to overlap, one with a Rigidbody.
		static void Collisions() {
			var cols = new List<BoxCollider>();
			foreach (GameObject go in all)
				if (!go.prefab && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider b && b.enabled) cols.Add(b);
			var now = new HashSet<long>();
			var enter = new List<KeyValuePair<BoxCollider, BoxCollider>>();
			for (int i = 0; i < cols.Count; i++) {
				if (cols[i].GetComponent<Rigidbody>() is null) continue;
				Vector3 amin, amax;
				cols[i].Box(out amin, out amax);
				for (int j = 0; j < cols.Count; j++) {
					if (cols[i].gameObject_ == cols[j].gameObject_) continue;
					Vector3 bmin, bmax;
					cols[j].Box(out bmin, out bmax);
					// Overlap is tested in x and y only, and isTrigger is never read, so trigger
					// boxes get OnCollisionEnter too; Unity also needs overlap in z, sends
					// OnTriggerEnter when either box is a trigger, and sends Stay and Exit
					// messages as well.
					if (!(amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y)) continue;
					int lo = Math.Min(cols[i].id, cols[j].id), hi = Math.Max(cols[i].id, cols[j].id);
					long key = ((long)lo << 32) | (uint)hi;
					if (now.Add(key) && !touching.Contains(key)) enter.Add(new KeyValuePair<BoxCollider, BoxCollider>(cols[i], cols[j]));
				}
			}
			touching = now;
			foreach (var pair in enter) {
				if (pair.Key.destroyed || pair.Value.destroyed) continue;
				SendAll(pair.Key.gameObject_, "OnCollisionEnter", new Collision { gameObject = pair.Value.gameObject_, collider = pair.Value });
				if (pair.Key.destroyed || pair.Value.destroyed) continue;
				SendAll(pair.Value.gameObject_, "OnCollisionEnter", new Collision { gameObject = pair.Key.gameObject_, collider = pair.Key });
			}
		}
	}

	public static class Time {
		internal static double now { get { return Player.frame / 60.0; } }
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Fixed at one 60th of a second because each Frame call advances time by exactly that
		/// much; in Unity it is the real time the last frame took.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches fed by the host, applied one event a frame; a touch also drives the mouse.
	public static class Input {
		static readonly Queue<KeyValuePair<int, Vector2>> events = new Queue<KeyValuePair<int, Vector2>>();
		static bool down;
		static Touch touch;
		static Touch[] current = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length == 1 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length == 1 && current[0].phase == TouchPhase.Ended; }

		public static void BeginTouch(Vector2 screenPixels) { events.Enqueue(new KeyValuePair<int, Vector2>(0, screenPixels)); }
		public static void MoveTouch(Vector2 screenPixels) { events.Enqueue(new KeyValuePair<int, Vector2>(1, screenPixels)); }
		public static void EndTouch() { events.Enqueue(new KeyValuePair<int, Vector2>(2, Vector2.zero)); }

		internal static void NextFrame() {
			if (down && touch.phase == TouchPhase.Ended) down = false;
			if (events.Count > 0) {
				var e = events.Dequeue();
				if (e.Key == 0) {
					down = true;
					touch.phase = TouchPhase.Began;
					touch.position = e.Value;
				} else if (down && e.Key == 1) {
					touch.phase = TouchPhase.Moved;
					touch.position = e.Value;
				} else if (down && e.Key == 2) {
					touch.phase = TouchPhase.Ended;
				}
			} else if (down) {
				touch.phase = TouchPhase.Stationary;
			}
			current = down ? new[] { touch } : new Touch[0];
			if (down) mousePosition = touch.position;
		}
	}
}
