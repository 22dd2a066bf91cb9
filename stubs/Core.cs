// Stand-in for the UnityEngine core module (not the engine): objects, game objects, components, behaviours, transforms, coroutines, life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object x, Object y) => Dead(x) ? Dead(y) : ReferenceEquals(x, y);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !Dead(exists);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Clone(original, true, position, rotation);
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);

		public static void Destroy(Object obj)
		{
			if (obj is not null && !EngineHost.pendingDestroy.Contains(obj)) EngineHost.pendingDestroy.Add(obj);
		}

		// Deep copy of a GameObject hierarchy (or of the hierarchy a component sits in).
		static Object Clone(Object original, bool pose, Vector3 position, Quaternion rotation)
		{
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src is null) { Object copy = (Object)original.MemberwiseClone(); copy.id = ++nextId; return copy; }
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && from is not Transform) CopyFields(from, (Component)pair.Value, map);
			Transform t = root.transform;
			if (pose) { t.position = position; t.rotation = rotation; }
			root.SyncTree();
			return map[original];
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject c = GameObject.Make(g.name, parent, g.placeholder);
			c.active = g.active; c.tag = g.tag; c.layer = g.layer;
			Transform ts = g.transform, tc = c.transform;
			tc.lp = ts.lp; tc.lr = ts.lr; tc.ls = ts.ls;
			map[g] = c; map[ts] = tc;
			CopyFields(ts, tc, map, typeof(Transform));
			foreach (Component k in g.components)
				if (k is not Transform) map[k] = c.AddRaw(k.GetType());
			foreach (Transform ch in ts.children) CopyTree(ch.gameObject, tc, map);
			return c;
		}

		// Copies the instance fields declared below `stopAt` (default: the core classes).
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map, Type stopAt = null)
		{
			if (from is Behaviour b) ((Behaviour)to).en = b.en;
			for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a && !a.GetType().GetElementType().IsValueType)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v is Array va) return va.Clone();
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder;
		internal bool active = true;
		readonly Transform tr;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Every object gets a RectTransform here. In Unity only UI objects have one, and
			// others have a plain Transform.
			tr = new RectTransform { go = this };
			this.components.Add(tr);
			EngineHost.roots.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		internal static GameObject Make(string name, Transform parent, bool placeholder)
		{
			var g = new GameObject(name) { placeholder = placeholder };
			if (parent is not null) g.tr.SetParent(parent, false);
			return g;
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tr.par is null || tr.par.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			SyncTree();
		}

		// Brings the life cycle of every behaviour in this hierarchy up to date.
		internal void SyncTree()
		{
			foreach (Component c in components.ToArray()) if (c is Behaviour b) b.Sync();
			foreach (Transform ch in tr.children.ToArray()) ch.go.SyncTree();
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			bool any = false;
			foreach (GameObject g in EngineHost.AllObjects())
				if (g.Matches(path))
				{
					if (g.activeInHierarchy) return g;
					any = true;
				}
			if (EngineHost.placeholders.TryGetValue(name, out GameObject p) && !p.destroyed) return p;
			if (name == "Placeholders") return EngineHost.placeholders[name] = Make(name, null, true);
			// Unity returns null for a name that matches nothing. Here such a name gives a blank
			// placeholder, and only inactive matches give null.
			if (any) return null;
			// A blank object lives under one blank parent, as scene objects sit under a panel or canvas.
			if (path.Length == 1) p = Make(name, Find("Placeholders").tr, true);
			else
			{
				GameObject parent = Find(name.Substring(0, name.LastIndexOf('/')));
				if (parent is null) return null;
				p = parent.tr.Find(path[path.Length - 1]).go;
			}
			EngineHost.placeholders[name] = p;
			return p;
		}

		bool Matches(string[] path)
		{
			Transform t = tr;
			for (int i = path.Length - 1; i >= 0; i--, t = t.par)
				if (t is null || t.go.name != path[i]) return false;
			return true;
		}

		internal Component AddRaw(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			components.Add(c);
			EngineHost.all.Add(c);
			return c;
		}

		public Component AddComponent(Type t)
		{
			Component c = AddRaw(t);
			if (c is Behaviour b) b.Sync();
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// Placeholders gain any component asked for; abstract types get their first concrete kind.
		Component Missing(Type t)
		{
			// Unity returns null for a missing component. Here a placeholder object gains one.
			if (!placeholder || !typeof(Component).IsAssignableFrom(t)) return null;
			if (t.IsAbstract)
			{
				Type best = null;
				foreach (Type k in t.Assembly.GetTypes())
					if (!k.IsAbstract && t.IsAssignableFrom(k) && k.GetConstructor(Type.EmptyTypes) != null && (best == null || string.CompareOrdinal(k.Name, best.Name) < 0)) best = k;
				if (best == null) return null;
				t = best;
			}
			Component c = AddRaw(t);
			EngineHost.PlaceholderValues?.Invoke(c);
			if (c is Behaviour b) b.Sync();
			return c;
		}

		internal Component Get(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() => (T)(object)(Get(typeof(T)) ?? Missing(typeof(T)));
		public Component GetComponent(Type type) => Get(type) ?? Missing(type);
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			// Asking for "Halo" by name adds one when absent, whereas Unity returns null.
			return type == "Halo" ? AddComponent(typeof(Halo)) : null;
		}

		internal void Collect<T>(List<T> into, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t && !c.destroyed) into.Add(t);
			foreach (Transform ch in tr.children) ch.go.Collect(into, includeInactive);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		internal T GetComponentInChildren<T>()
		{
			var list = new List<T>();
			Collect(list, false);
			return list.Count > 0 ? list[0] : (T)(object)Missing(typeof(T));
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			g.AddComponent<SphereCollider>().radius = 0.5f;
			return g;
		}
	}

	// The engine's halo component; src only switches it on and off by name.
	internal sealed class Halo : Behaviour { }

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool en = true, awoken, started, live;

		public bool enabled
		{
			get => en;
			set { if (en == value) return; en = value; Sync(); }
		}
		public bool isActiveAndEnabled => en && go.activeInHierarchy;

		// Awake once when first active in the hierarchy; OnEnable/OnDisable on every change.
		internal void Sync()
		{
			if (destroyed) return;
			bool act = go.activeInHierarchy;
			if (act && !awoken) { awoken = true; EngineHost.Send(this, "Awake"); }
			bool want = !destroyed && en && go.activeInHierarchy;
			if (want != live) { live = want; EngineHost.Send(this, want ? "OnEnable" : "OnDisable"); }
			if (!go.activeInHierarchy) EngineHost.StopCoroutines(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			EngineHost.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal long frame;
		internal float until;
		internal bool done;

		internal Coroutine() { }

		// Runs the routine up to its next yield.
		internal void Step()
		{
			while (stack.Count > 0 && !done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { EngineHost.Report(x); break; }
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				wait = y;
				frame = EngineHost.frameCount;
				if (y is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
			done = true;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || frame >= EngineHost.frameCount) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation a) return a.isDone;
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
		public WaitForEndOfFrame() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		internal bool loaded;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone => loaded;
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => par; set => SetParent(value, true); }
		// The children, as foreach over a transform gives them.
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, par)) return;
			Vector3 wp = position, wscale = lossyScale;
			Quaternion wr = rotation;
			if (par is null) EngineHost.roots.Remove(go); else par.children.Remove(this);
			par = parent;
			if (par is null) EngineHost.roots.Add(go); else par.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = par is null ? Vector3.one : par.lossyScale;
				ls = new Vector3(Div(wscale.x, ps.x), Div(wscale.y, ps.y), Div(wscale.z, ps.z));
			}
			go.SyncTree();
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		internal Vector3 lossyScale => par is null ? ls : Vector3.Scale(par.lossyScale, ls);

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = lp + lr * Vector3.Scale(ls, p);
			return par is null ? q : par.TransformPoint(q);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par is not null) p = par.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		public Vector3 position
		{
			get => par is null ? lp : par.TransformPoint(lp);
			set => lp = par is null ? value : par.InverseTransformPoint(value);
		}
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion rotation
		{
			get => par is null ? lr : par.rotation * lr;
			set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Quaternion q = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			lr = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

		/// <summary>Direct child by name or a/b path, inactive included; a blank placeholder child where none exists.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string seg in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == seg && !c.destroyed) { next = c; break; }
				// A missing path segment becomes a new placeholder child here, whereas Unity's
				// Transform.Find returns null.
				t = next ?? GameObject.Make(seg, t, true).transform;
			}
			return t;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		/// <summary>
		/// anchoredPosition is stored apart from localPosition here, so setting one leaves the
		/// other unchanged. In Unity they move together.
		/// </summary>
		public Vector2 anchoredPosition { get => anchoredPosition3D; set => anchoredPosition3D = value; }
		public Vector3 anchoredPosition3D { get; set; }
		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// rect uses sizeDelta alone about a centred pivot. Unity's rect also counts the anchors
		/// and the pivot.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}
