// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): no rendering, no physics. The host drives frames with Engine.Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Keeps scene objects in plain lists with no rendering or physics: GameObjects own their
	/// components and sit in Engine.roots or under a parent Transform, and MonoBehaviour messages
	/// such as Awake, OnEnable and OnDisable are found by reflection and sent as active and enabled
	/// state changes.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unlike Unity, which delays destruction until after the current frame's updates, this
		/// stub destroys at once: OnDisable and OnDestroy run and the object is cut from the scene
		/// before Destroy returns.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Retire();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject g in go.Tree())
				foreach (MonoBehaviour b in g.Behaviours())
					b.Retire();
			go.transform.Detach();
			foreach (GameObject g in go.Tree()) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			Engine.Forget();
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject root in Engine.roots.ToArray())
				foreach (GameObject g in root.Tree())
					if (g.activeInHierarchy)
						foreach (Component c in g.components)
							if (type.IsInstanceOfType(c))
								return c;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			Refresh();
			Engine.Forget();
		}

		// Sends Awake, OnEnable and OnDisable to this object's and its children's behaviours as their state asks.
		internal void Refresh()
		{
			foreach (GameObject g in Tree())
				foreach (MonoBehaviour b in g.Behaviours())
					b.Refresh();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		internal MonoBehaviour[] Behaviours()
		{
			return components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c).ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				((MonoBehaviour)(object)c).Refresh();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return components.Find(c => c is T) as T;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Tree())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T)
							found.Add(c as T);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in Behaviours())
				received |= b.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		// "/a/b" starts at a root; "a" or "a/b" may start anywhere. Only active objects are found.
		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject root in Engine.roots.ToArray())
				foreach (GameObject g in path.StartsWith("/") ? new[] { root } : root.Tree()) {
					if (g.name != parts[0])
						continue;
					Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; if (this is MonoBehaviour) ((MonoBehaviour)this).Refresh(); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken, live;
		internal bool started;

		// True while the behaviour is enabled on an active object: it gets Start and Update.
		internal bool IsLive { get { return live && !destroyed; } }

		internal void Refresh()
		{
			if (destroyed)
				return;
			bool active = gameObject.activeInHierarchy;
			if (active && !awoken) {
				awoken = true;
				Call("Awake", null);
			}
			if (live != (active && enabled)) {
				live = !live;
				Call(live ? "OnEnable" : "OnDisable", null);
			}
		}

		internal void Retire()
		{
			if (live) {
				live = false;
				Call("OnDisable", null);
			}
			if (awoken)
				Call("OnDestroy", null);
		}

		// Calls the named method, public or not, with no parameter or with value; false when there is none.
		internal bool Call(string methodName, object value)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != methodName || m.GetParameters().Length > 1)
						continue;
					try {
						m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
					} catch (TargetInvocationException e) {
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine that can be kept and
		/// stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// A plain stored value: unlike Unity, where position is in world space and children move
		/// with their parent, moving a parent here leaves its children's positions unchanged.
		/// </summary>
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform parent {
			get { return parentTransform; }
			set {
				Detach();
				parentTransform = value;
				if (value == null)
					Engine.roots.Add(gameObject);
				else
					value.children.Add(this);
				gameObject.Refresh();
				Engine.Forget();
			}
		}

		internal void Detach()
		{
			if (parentTransform == null)
				Engine.roots.Remove(gameObject);
			else
				parentTransform.children.Remove(this);
			parentTransform = null;
		}

		// Finds a child by name or by a path of names ("a/b"), inactive ones too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class ParticleSystem : Component
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
