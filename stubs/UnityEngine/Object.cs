// Stand-in for Unity's engine core: Object, GameObject, components, Transform, coroutines and
// Instantiate. Plain state only; Player (Player.cs) runs the messages and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string name_ = "";

		internal static int LastId { get { return nextId; } }

		public virtual string name { get { return name_; } set { name_ = value; } }

		// A destroyed Object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Plain reference equality, so a destroyed object's Equals(null) is false here, though
		/// Unity's Equals, like its ==, treats a destroyed object as null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object {
			Transform t = Root(original).transform;
			return Copy(original, t.position, t.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Copy(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f) { Player.QueueDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) { Root(target).kept = true; }

		static GameObject Root(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		// Copies the object tree: every field that points into the original tree points into the copy.
		static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject src = Root(original);
			var map = new Dictionary<Object, Object>();
			CloneTree(src, map);
			foreach (Object copy in map.Values) Remap(copy, map);
			var root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			root.transform.parent_ = null;
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			// While a scene is being built, Awake waits for LoadScene; Unity runs Awake inside
			// Instantiate for an active copy.
			if (!Player.building) Player.AwakeTree(root);
			return (T)map[original];
		}

		static void CloneTree(GameObject g, Dictionary<Object, Object> map) {
			var c = (GameObject)g.CloneRaw();
			c.prefab = false;
			c.kept = false;
			map[g] = c;
			Player.all.Add(c);
			foreach (Component comp in g.components) {
				var cc = (Component)comp.CloneRaw();
				cc.awoken = false;
				if (cc is MonoBehaviour m) m.started = false;
				map[comp] = cc;
			}
			foreach (Transform child in g.transform.children) CloneTree(child.gameObject, map);
		}

		internal Object CloneRaw() {
			// MemberwiseClone copies every field, private ones included, and the copy shares with
			// the original any reference that Remap does not replace, such as a List<int> or a
			// plain class instance; Unity's Instantiate copies serialized fields, gives
			// non-serialized ones their initial values and deep-copies serializable class fields.
			var o = (Object)MemberwiseClone();
			o.id = ++nextId;
			return o;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type type) {
			FieldInfo[] result;
			if (fieldCache.TryGetValue(type, out result)) return result;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		static object Map(object v, Dictionary<Object, Object> map) {
			Object n;
			return v is Object o && map.TryGetValue(o, out n) ? n : v;
		}

		static void Remap(Object copy, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in Fields(copy.GetType())) {
				object v = f.GetValue(copy);
				if (v is Object) {
					f.SetValue(copy, Map(v, map));
				} else if (v is Events.UnityEvent e) {
					f.SetValue(copy, e.CopyFor(map));
				} else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
					var na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) na.SetValue(Map(na.GetValue(i), map), i);
					f.SetValue(copy, na);
				} else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0])) {
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(Map(x, map));
					f.SetValue(copy, nl);
				}
			}
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal Transform transform_;
		internal bool activeSelf_ = true;
		internal bool prefab;
		internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			transform_ = new Transform();
			transform_.gameObject_ = this;
			components.Add(transform_);
			Player.all.Add(this);
		}

		public Transform transform { get { return transform_; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy {
			get { return activeSelf_ && (transform_.parent_ is null || transform_.parent_.gameObject_.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			Player.ActiveChanged(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			if (type == typeof(RectTransform) || type == typeof(Canvas) || type.Namespace == "UnityEngine.UI") UseRectTransform();
			if (type == typeof(RectTransform)) return transform_;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			components.Add(c);
			// During scene building Awake is left to LoadScene, whereas Unity calls Awake inside
			// AddComponent on an active object.
			if (!Player.building && !prefab && activeInHierarchy) Player.AwakeComponent(c);
			return c;
		}

		// UI objects carry a RectTransform in place of the Transform, as in Unity.
		void UseRectTransform() {
			if (transform_ is RectTransform) return;
			Transform old = transform_;
			var r = new RectTransform { gameObject_ = this, parent_ = old.parent_, children = old.children,
				localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			if (!(r.parent_ is null)) r.parent_.children[r.parent_.children.IndexOf(old)] = r;
			foreach (Transform child in r.children) child.parent_ = r;
			components[components.IndexOf(old)] = r;
			old.destroyed = true;
			transform_ = r;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list) {
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) list.Add(t);
			foreach (Transform child in transform_.children) child.gameObject_.Collect(list);
		}
	}

	public class Component : Object {
		internal GameObject gameObject_;
		internal bool awoken;

		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }

		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }

		internal virtual void OnAwake() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

		internal override void OnAwake() { Player.Send(this, "Awake"); }
	}

	// World position = parent.position + Scale(parent.lossyScale, localPosition); rotation is kept but moves nothing.
	public class Transform : Component {
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }

		public Vector3 lossyScale {
			get { return parent_ is null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent_ is null ? localPosition : parent_.position + Vector3.Scale(parent_.lossyScale, localPosition); }
			set { localPosition = parent_ is null ? value : Unscale(value - parent_.position, parent_.lossyScale); }
		}

		public Quaternion rotation {
			get { return parent_ is null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ is null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (!(parent_ is null)) parent_.children.Remove(this);
			parent_ = p;
			if (!(p is null)) p.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = p is null ? scale : Unscale(scale, p.lossyScale);
			}
			if (!(p is null) && p.gameObject_.prefab) Player.MakePrefab(gameObject_);
			Player.ActiveChanged(gameObject_);
		}

		static Vector3 Unscale(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double resumeAt;
		internal bool done;
	}
}
