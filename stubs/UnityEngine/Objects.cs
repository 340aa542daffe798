// Stand-in for Unity's object model: Object (Instantiate, Destroy, DontDestroyOnLoad, null when destroyed),
// GameObject, Component, Transform, Behaviour and MonoBehaviour (messages, Invoke, coroutines).
// The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		public string name;

		public static bool operator == (Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) {
				return xNull && yNull;
			}
			return ReferenceEquals (x, y);
		}
		public static bool operator != (Object x, Object y) { return !(x == y); }
		public override bool Equals (object o) { return this == o as Object; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		/// <summary>
		/// Only a GameObject can be cloned here, because a Component fails the cast. Unity instead
		/// clones the component's GameObject and returns the matching component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone ((GameObject)original, new KeyValuePair<Vector3, Quaternion> (position, rotation));
		}
		public static void Destroy (Object obj) { Destroy (obj, 0); }
		public static void Destroy (Object obj, float t) { Engine.destroyQueue.Add (new KeyValuePair<float, Object> (Time.time + t, obj)); }
		public static void DontDestroyOnLoad (Object target) { GameObject go = target as GameObject ?? ((Component)target).gameObject; go.keep = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		[NonSerialized] internal bool keep, inScene;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			inScene = true;
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			active = value;
			if (inScene) {
				Engine.RefreshTree (this);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// AddComponent itself calls no Awake or OnEnable on the new component. Unity runs them
			// before returning when the GameObject is active.
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			if (destroyed || !activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) {
					received |= mb.Call (methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log ("Error: SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// The tag is not checked, so an unknown tag simply finds nothing and returns null.
			// Unity throws for a tag that is not defined.
			return Engine.objects.Find (o => o.activeInHierarchy && o.tag == tag);
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		/// <summary>
		/// The name is copied once, when the component is attached, so renaming the GameObject
		/// later leaves it stale. In Unity a component's name is always its GameObject's name.
		/// </summary>
		public GameObject gameObject { get { return owner; } internal set { owner = value; name = value.name; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, SendMessageOptions options) { owner.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { owner.SendMessage (methodName, value, options); }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public AudioSource audio { get { return owner.audio; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
	}

	// position is the parent's position plus localPosition; parent rotation and scale are left out.
	public class Transform : Component
	{
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; }
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					OnEnabledChanged ();
				}
			}
		}
		internal virtual void OnEnabledChanged () { }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, live;
		[NonSerialized] internal List<IEnumerator> coroutines = new List<IEnumerator> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = -1 }); }
		public void CancelInvoke () { Engine.invokes.RemoveAll (i => i.target == this); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		// Runs to the first yield at once; WaitForSeconds and null resume it in the frame loop.
		public void StartCoroutine (string methodName)
		{
			IEnumerator routine = (IEnumerator)Find (GetType (), methodName).Invoke (this, null);
			coroutines.Add (routine);
			Engine.Resume (this, routine);
		}

		internal override void OnEnabledChanged ()
		{
			if (gameObject != null && gameObject.inScene) {
				Refresh ();
			}
		}

		// Awake at the first activation, then OnEnable or OnDisable as the object's state changes.
		internal void Refresh ()
		{
			bool active = !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
			if (active && !awoken) {
				awoken = true;
				Call ("Awake", null);
				active = !destroyed && gameObject.activeInHierarchy;
			}
			if (active && enabled && !live) {
				live = true;
				Call ("OnEnable", null);
			} else if (live && !(active && enabled)) {
				live = false;
				// Coroutines are dropped whenever the behaviour stops being live, and that
				// includes setting enabled to false. Unity stops them only when the GameObject is
				// deactivated or the behaviour destroyed, not when the behaviour is merely
				// disabled.
				coroutines.Clear ();
				Call ("OnDisable", null);
			}
		}

		internal bool Call (string methodName, object value)
		{
			MethodInfo m = Find (GetType (), methodName);
			if (m == null) {
				return false;
			}
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		static MethodInfo Find (Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			MethodInfo found;
			if (!methods.TryGetValue (key, out found)) {
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == methodName && m.GetParameters ().Length <= 1) {
							found = m;
							break;
						}
					}
				}
				methods [key] = found;
			}
			return found;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
