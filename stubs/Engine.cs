// A plain stand-in of the Unity engine for running the game's scripts here: objects, hierarchy,
// components, messages, coroutines, scene loading and the host's frame loop (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		static int lastId;
		int id;
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName ?? ""; } set { objName = value; } }
		public int GetInstanceID() { return id != 0 ? id : (id = ++lastId); }

		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		// As in Unity: a destroyed object equals null and is false.
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !Alive(this); }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.id = 0; return o; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// A child's whole root is kept here, while Unity accepts only root objects (or their
			// components) and just warns for a child.
			if (Alive(g)) g.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type) { return Engine.FindAll(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).Cast<T>().ToArray(); }
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The min and max are ignored here, unlike Unity's RangeAttribute, which keeps them in public
	/// fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return (object)go != null ? go.name : base.name; } set { if ((object)go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		// Unity 4 shortcuts.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled
		{
			get { return en; }
			set
			{
				if (en == value) return;
				en = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go != null && go.inHierarchy && !destroyed) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<Coroutine> routines;
		internal List<Coroutine> Routines { get { return routines ?? (routines = new List<Coroutine>()); } }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (go == null || !go.inHierarchy) return Engine.Run(this, null, methodName);
			return Engine.Run(this, (IEnumerator)Engine.Invoke(this, m, value), methodName);
		}
		public void StopCoroutine(string methodName) { Stop(c => c.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
		public void StopAllCoroutines() { Stop(c => true); }
		internal void Stop(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in Routines.Where(which).ToList())
			{
				c.done = true;
				Routines.Remove(c);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal double waitUntil;
		internal bool done;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, inHierarchy, keep;
		/// <summary>
		/// Any string is taken here, unlike Unity, where setting a tag that is not defined in the
		/// project's tag list gives an error.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			comps.Add(new Transform { go = this });
			inHierarchy = true;
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return inHierarchy && !destroyed; } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Refresh();
		}

		// Recomputes activity down the hierarchy; once every flag is set, sends Awake/OnEnable or OnDisable.
		internal void Refresh()
		{
			var changed = new List<GameObject>();
			Mark(changed);
			foreach (GameObject g in changed)
			{
				bool now = g.inHierarchy;
				foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed || g.inHierarchy != now) continue;
					if (now) Engine.Activate(mb);
					else if (mb.awoken)
					{
						if (mb.en) Engine.Call(mb, "OnDisable");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		void Mark(List<GameObject> changed)
		{
			Transform p = transform.parentT;
			bool now = self && !destroyed && (p == null || p.go.inHierarchy);
			if (now == inHierarchy) return;
			inHierarchy = now;
			changed.Add(this);
			foreach (Transform c in transform.children) c.go.Mark(changed);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Engine.Attach(this, type);
			if (c is MonoBehaviour mb && inHierarchy) Engine.Activate(mb);
			return c;
		}

		public Component GetComponent(Type type) { return comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		// Calls the named method (private too) on every script of the object, with one argument if given.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo m = Engine.Method(mb.GetType(), methodName);
					if (m == null || mb.destroyed) continue;
					found = true;
					Engine.Invoke(mb, m, value);
				}
			}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Active objects only; a name with '/' is a path matched from its last part upwards ('/' first: from a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects.ToList())
			{
				if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && t.parentT != null && t.parentT.go.name == parts[i]; i--) t = t.parentT;
				if (i < 0 && (!name.StartsWith("/") || t.parentT == null)) return g;
			}
			return null;
		}

		// Unity 4 shortcuts.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		internal Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? inParent : parentT.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || (p != null && p.IsChildOf(this))) return;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			go.Refresh();
		}
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, whereas Unity
		/// throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		// A path of child names, inactive children included.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	// The engine's bookkeeping: every object, every script, pending destroys, the message loop.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();
		internal static bool inFrame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		// The engine's own types (namespace UnityEngine...), whose state is all copied by Instantiate.
		static bool IsEngine(Type t) { return t.Assembly == typeof(Engine).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		internal static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear();
			scripts.Clear();
			toDestroy.Clear();
			inFrame = false;
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.inHierarchy = false;
			foreach (Component c in g.comps)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) mb.Stop(x => true);
			}
		}

		static Component Create(Type type)
		{
			return (Component)(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type));
		}

		internal static Component Attach(GameObject g, Type type)
		{
			Component c = Create(type);
			c.go = g;
			if (c is Behaviour b) b.en = true;
			g.comps.Add(c);
			if (c is MonoBehaviour mb) scripts.Add(mb);
			return c;
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.inHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.en && mb.go.inHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, pt);
				args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			// An exception from a script message reaches the caller unwrapped and so stops the
			// rest of the frame here. Unity logs such an exception and goes on with the other
			// scripts.
			return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static object Call(MonoBehaviour mb, string message, object value = null)
		{
			MethodInfo m = Method(mb.GetType(), message);
			return m == null ? null : Invoke(mb, m, value);
		}

		// ---- coroutines ----
		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, method = name, routine = routine };
			if (routine == null || owner.go == null || !owner.go.inHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started: no routine, or the game object is inactive.");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			owner.Routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch { Finish(c); throw; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) Finish(c);
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.wait = y;
				c.waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) c.waitUntil = Time.timeD + w.seconds;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			c.owner.Routines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.waitFrame) return false;
			if (c.wait is WaitForSeconds) return Time.timeD >= c.waitUntil - 1e-5;
			if (c.wait is Coroutine other) return other.done;
			if (c.wait is WWW www) return www.isDone;
			return true;
		}

		// ---- objects ----
		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject g in objects.ToList())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.comps.ToList())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.Alive(obj)) return;
			// Outside Host.Frame a zero-delay destroy happens at once, unlike Unity, which always
			// waits until after the current update loop. Inside a frame, DestroyDue applies it at
			// the frame's end.
			if (t <= 0f && !inFrame) DestroyNow(obj);
			else toDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + Math.Max(t, 0f)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject g)
			{
				g.transform.parentT?.children.Remove(g.transform);
				DestroyTree(g);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) EndScript(mb, c.go.inHierarchy);
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			bool wasActive = g.inHierarchy;
			List<MonoBehaviour> mbs = g.comps.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour mb in mbs)
				if (wasActive && mb.awoken && mb.en && !mb.destroyed) Call(mb, "OnDisable");
			g.inHierarchy = false;
			foreach (Transform c in g.transform.children.ToList()) DestroyTree(c.go);
			foreach (MonoBehaviour mb in mbs)
			{
				mb.Stop(x => true);
				if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
			}
			foreach (Component c in g.comps) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		static void EndScript(MonoBehaviour mb, bool active)
		{
			if (active && mb.awoken && mb.en) Call(mb, "OnDisable");
			mb.Stop(x => true);
			if (mb.awoken) Call(mb, "OnDestroy");
		}

		internal static void DestroyDue()
		{
			foreach (KeyValuePair<Object, double> d in toDestroy.Where(d => Time.timeD >= d.Value - 1e-5).ToList())
			{
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
		}

		internal static void DestroyScene()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parentT == null && !g.keep).ToList()) DestroyNow(g);
		}

		// ---- the frame ----
		internal static void RunFrame()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in Live())
				{
					if (mb.started || !mb.awoken || !mb.en || !mb.go.inHierarchy || mb.destroyed) continue;
					mb.started = again = true;
					if (Call(mb, "Start") is IEnumerator e) Run(mb, e, "Start");
				}
			}
			// FixedUpdate runs exactly once in every frame whose delta is above zero. Unity runs
			// it on a fixed timestep instead, which can mean zero or several times in one frame.
			if (Time.deltaTime > 0f) Send("FixedUpdate");
			Send("Update");
			foreach (MonoBehaviour mb in Live())
				foreach (Coroutine c in mb.Routines.ToList())
					if (!c.done && !mb.destroyed && Ready(c)) Step(c);
			Send("LateUpdate");
			DestroyDue();
		}

		static List<MonoBehaviour> Live()
		{
			scripts.RemoveAll(mb => mb.destroyed);
			return scripts.ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.en && !mb.destroyed && mb.go.inHierarchy) Call(mb, message);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map);
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			root.self = src.self;
			root.Refresh();
			return map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, inHierarchy = false, self = parent != null && src.self };
			Transform t = g.transform, st = src.transform;
			map[src] = g;
			map[st] = t;
			if (parent != null)
			{
				t.parentT = parent.transform;
				parent.transform.children.Add(t);
			}
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.comps.Skip(1).Where(c => !c.destroyed).ToList()) map[c] = Attach(g, c.GetType());
			foreach (Transform c in st.children.ToList()) CopyTree(c.go, g, map);
			return g;
		}

		// Unity copies the serialized fields: public fields of serializable types;
		// the engine's own components copy all their state.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			// Private fields of game scripts are never copied here, so a clone keeps their initial
			// values. Unity also copies private fields marked SerializeField.
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (IsEngine(t) || f.IsPublic && Serializable(f.FieldType)))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			if (src is Behaviour b) ((Behaviour)dst).en = b.en;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && IsEngine(t)) || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && IsEngine(t)) || depth > 8) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList l && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) n.Add(CopyValue(x, map, depth + 1));
				return n;
			}
			if (v is IDictionary) return Activator.CreateInstance(t, v);
			if (t.IsValueType || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
			{
				object n = t.IsValueType ? RuntimeHelpers.GetObjectValue(v) : RuntimeHelpers.GetUninitializedObject(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}
	}

	// The host's part: runs frames and clears all state. The game's files never call it.
	public static class Host
	{
		// Folder WWW answers from (the file named by the URL's last path segment); null: no network.
		public static string ServerFolder;
		// Builds a loaded scene's objects, given the scene's name.
		public static Action<string> SceneBuilder;

		// One frame: pending Starts, FixedUpdate, Update, coroutines, LateUpdate, due destroys, then a requested level load.
		public static void Frame(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Engine.inFrame = true;
			try
			{
				Engine.RunFrame();
			}
			finally
			{
				Engine.inFrame = false;
			}
			string level = Application.pendingLevel;
			if (level != null)
			{
				Application.pendingLevel = null;
				Engine.DestroyScene();
				Application.SetLoaded(level);
				SceneBuilder?.Invoke(level);
			}
		}

		public static void Frames(int count, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < count; i++) Frame(deltaTime);
		}

		public static void Reset()
		{
			Engine.Reset();
			ServerFolder = null;
			SceneBuilder = null;
			Time.Reset();
			PlayerPrefs.DeleteAll();
			Application.Reset();
			Input.Reset();
			Screen.Reset();
			SystemInfo.Reset();
			QualitySettings.Reset();
			Social.Reset();
			Resources.Reset();
			Shader.Reset();
			Random.Reset();
			Debug.Reset();
			RenderSettings.skybox = null;
		}
	}
}
