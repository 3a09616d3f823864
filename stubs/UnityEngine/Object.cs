// Stand-in for the Unity engine (not Unity itself): the object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, ScriptableObject) and the player loop that wakes, updates and destroys objects.
// Written from what the game's scripts call; see the README.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			// Any two dead references compare equal here, even two distinct destroyed objects,
			// unlike Unity, which compares the instance IDs of two non-null references and so
			// keeps distinct destroyed objects unequal.
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Equals is plain reference identity, so a destroyed object does not equal null here,
		/// unlike Unity, where Equals follows the same null-or-destroyed rule as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here and a component passed in fails the cast,
			// unlike Unity, which clones the component's whole GameObject and returns the copied
			// component.
			GameObject go = Runtime.Instantiate((GameObject)original, null, true, position, rotation);
			return go;
		}

		public static void Destroy(Object obj)
		{
			// The queued object is later marked destroyed after OnDisable, and OnDestroy is never
			// called, unlike Unity, which calls OnDestroy on each destroyed script.
			if (obj) Runtime.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.transform.root.gameObject.keep = true;
		}
	}

	public class ScriptableObject : Object
	{
		private static bool constructing;

		/// <summary>As in Unity: the constructor runs with engine calls refused, then OnEnable runs.</summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T instance;
			constructing = true;
			try { instance = (T)System.Activator.CreateInstance(typeof(T), true); }
			finally { constructing = false; }
			// Awake is not called, unlike Unity, which calls Awake and then OnEnable on a new
			// ScriptableObject.
			MethodInfo onEnable = typeof(T).GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (onEnable != null) onEnable.Invoke(instance, null);
			return instance;
		}

		internal static void Refuse(string member)
		{
			if (constructing) throw new UnityException(member + " is not allowed to be called from a ScriptableObject constructor");
		}
	}

	public class UnityException : System.Exception { public UnityException(string message) : base(message) { } }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool registered;
		internal bool keep;
		/// <summary>
		/// Any string is taken as a tag, unlike Unity, which throws when a tag that is not defined
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Runtime.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!registered || Runtime.building) return;
			if (!was && activeInHierarchy) Runtime.Wake(this);
			else if (was && !activeInHierarchy) Runtime.Disable(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)System.Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (registered && !Runtime.building && activeInHierarchy) Runtime.WakeComponent(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T && c) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Send(methodName, false, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Send(methodName, true, value, options);
		}

		private void Send(string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			if (this && activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour && c) received |= Runtime.Call((MonoBehaviour)c, methodName, hasValue, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Runtime.objects)
			{
				// Only a whole-name match is found, unlike Unity, where a name holding slashes is
				// a path down the hierarchy.
				if (go.name == name && go && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Runtime.objects)
			{
				if (go.tag == tag && go && go.activeInHierarchy) found.Add(go);
			}
			return found.ToArray();
		}
	}

	/// <summary>
	/// A component's name is its own property, null unless set, unlike Unity, where a component's
	/// name is its GameObject's name.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		internal bool awoken, onEnabled, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!awoken || !gameObject.activeInHierarchy || !(this is MonoBehaviour)) return;
				if (value) Runtime.WakeComponent(this);
				else if (onEnabled)
				{
					onEnabled = false;
					Runtime.Call((MonoBehaviour)this, "OnDisable", false, null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Runtime.invokes.Add(new Runtime.Pending { due = Time.time + time, target = this, method = methodName });
		}
	}

	/// <summary>The player loop: the registered scene objects in creation order, frames, invokes, destroys, loads.</summary>
	internal static class Runtime
	{
		internal class Pending { public float due; public MonoBehaviour target; public string method; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static bool building;
		internal static string pendingLevel;
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Register(GameObject go)
		{
			go.registered = true;
			objects.Add(go);
		}

		/// <summary>Takes a tree out of the scene: a prefab is not found nor woken until instantiated.</summary>
		internal static void MakePrefab(GameObject go)
		{
			go.registered = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		internal static bool Call(MonoBehaviour b, string name, bool hasValue, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { hasValue ? value : null };
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		private static MethodInfo FindMethod(System.Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (System.Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void WakeComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !(b is MonoBehaviour) || !b) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call((MonoBehaviour)b, "Awake", false, null);
			}
			if (b.enabled && !b.onEnabled && b && b.gameObject.activeInHierarchy)
			{
				b.onEnabled = true;
				Call((MonoBehaviour)b, "OnEnable", false, null);
			}
		}

		private static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) Subtree(child.gameObject, list);
		}

		internal static void Wake(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list);
			foreach (GameObject go in list)
			{
				if (!go || !go.registered || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (go.activeInHierarchy) WakeComponent(c);
				}
			}
		}

		internal static void Disable(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list);
			foreach (GameObject go in list)
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b is MonoBehaviour && b.onEnabled)
					{
						b.onEnabled = false;
						Call((MonoBehaviour)b, "OnDisable", false, null);
					}
				}
			}
		}

		/// <summary>Copies a tree with its components' fields; references into the tree point at the copies.</summary>
		internal static GameObject Instantiate(GameObject original, Transform parent, bool rename, Vector3 position, Quaternion rotation)
		{
			List<GameObject> sources = new List<GameObject>();
			Subtree(original, sources);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			foreach (GameObject go in sources)
			{
				// Every field is copied, private and unserialized ones too, and lists of
				// non-Object items stay shared with the original, unlike Unity, which copies only
				// serialized fields and gives the clone its own collections.
				map[go] = go.ShallowCopy();
				foreach (Component c in go.components) map[c] = c.ShallowCopy();
			}
			foreach (Object copy in map.Values) Remap(copy, map);
			GameObject clone = (GameObject)map[original];
			clone.transform._parent = null;
			if (rename) clone.name = original.name + "(Clone)";
			if (parent == null)
			{
				clone.transform.localPosition = position;
				clone.transform.localRotation = rotation;
			}
			else
			{
				clone.transform._parent = parent;
				parent.children.Add(clone.transform);
				clone.layer = parent.gameObject.layer;
			}
			foreach (GameObject go in sources)
			{
				GameObject copy = (GameObject)map[go];
				copy.keep = false;
				Register(copy);
			}
			if (!building && clone.activeInHierarchy) Wake(clone);
			return clone;
		}

		private static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (System.Type t = copy.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = f.GetValue(copy);
					Object asObject = value as Object;
					Object mapped;
					if (asObject != null && map.TryGetValue(asObject, out mapped)) f.SetValue(copy, mapped);
					else if (value is System.Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						System.Array source = (System.Array)value;
						System.Array array = System.Array.CreateInstance(f.FieldType.GetElementType(), source.Length);
						for (int i = 0; i < source.Length; i++) array.SetValue(MapValue(source.GetValue(i), map), i);
						f.SetValue(copy, array);
					}
					else if (value is System.Collections.IList && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						System.Collections.IList list = (System.Collections.IList)System.Activator.CreateInstance(f.FieldType);
						foreach (object item in (System.Collections.IList)value) list.Add(MapValue(item, map));
						f.SetValue(copy, list);
					}
				}
			}
		}

		private static object MapValue(object item, Dictionary<Object, Object> map)
		{
			Object mapped;
			return item is Object && map.TryGetValue((Object)item, out mapped) ? mapped : item;
		}

		private static void Each(GameObject[] snapshot, string method)
		{
			foreach (GameObject go in snapshot)
			{
				if (!go || !go.registered || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b && b.enabled && b.started && go.activeInHierarchy) Call(b, method, false, null);
				}
			}
		}

		/// <summary>One frame: Start, FixedUpdate, Update, due invokes, LateUpdate, OnGUI, destroys, then a pending load.</summary>
		internal static void Frame()
		{
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			GameObject[] snapshot = objects.ToArray();
			foreach (GameObject go in snapshot)
			{
				if (!go || !go.registered || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b && b.enabled && b.awoken && !b.started && go.activeInHierarchy)
					{
						b.started = true;
						Call(b, "Start", false, null);
					}
				}
			}
			// FixedUpdate and OnGUI each run exactly once per frame here, unlike Unity, where
			// FixedUpdate runs once per elapsed fixed step, possibly zero or several times, and
			// OnGUI once per GUI event.
			Each(snapshot, "FixedUpdate");
			Each(snapshot, "Update");
			RunInvokes();
			Each(snapshot, "LateUpdate");
			Each(snapshot, "OnGUI");
			GUI.click = null;
			FlushDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		private static void RunInvokes()
		{
			while (true)
			{
				Pending next = null;
				foreach (Pending p in invokes)
				{
					if (p.due <= Time.time + 0.0001f && (next == null || p.due < next.due)) next = p;
				}
				if (next == null) return;
				invokes.Remove(next);
				if (next.target) Call(next.target, next.method, false, null);
			}
		}

		internal static void FlushDestroys()
		{
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queue)
			{
				if (!o) continue;
				if (o is GameObject) DestroyTree((GameObject)o, true);
				else
				{
					Component c = (Component)o;
					if (c is MonoBehaviour && ((Behaviour)c).onEnabled) Call((MonoBehaviour)c, "OnDisable", false, null);
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
		}

		private static void DestroyTree(GameObject root, bool detach)
		{
			Disable(root);
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list);
			foreach (GameObject go in list)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			if (detach && root.transform._parent != null) root.transform._parent.children.Remove(root.transform);
		}

		internal static void LoadNow(string level)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go && go.transform._parent == null && !go.keep) DestroyTree(go, false);
			}
			Application.loadedLevelName = level;
			building = true;
			try { Application.Levels[level](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
			{
				if (!go || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) WakeComponent(c);
			}
		}

		/// <summary>Ends every object, kept ones too, and clears time, input and pending work.</summary>
		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go && go.transform._parent == null) DestroyTree(go, false);
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			pendingLevel = null;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.Clear();
			GUI.click = null;
		}
	}
}
