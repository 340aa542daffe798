// Stand-in for the Unity player loop, with the host API that a start or a test drives it by (Engine), and
// the statics the game reads of it: Time, Input and Application (with AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// Scene builders by name; Application.LoadLevel runs one at the end of the frame.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static readonly List<string> OpenedUrls = new List<string> ();
		public static bool QuitAsked;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		internal class Wait
		{
			public MonoBehaviour target;
			public IEnumerator routine;
			public float due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation> ();
		internal static string pendingLoad;
		static readonly List<Wait> waits = new List<Wait> ();
		static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>> ();
		static int frameCount;
		static Vector3 pointer;
		static bool hasPointer, pressPending, releasePending;
		static readonly List<KeyCode> keysPending = new List<KeyCode> ();
		static GameObject pressed, hovered;

		public static void Press (Vector3 point) { Move (point); pressPending = true; }
		public static void Move (Vector3 point) { pointer = point; hasPointer = true; }
		public static void Release () { releasePending = true; }
		public static void PressKey (KeyCode key) { keysPending.Add (key); }

		// Takes an object out of the scene, as a prefab asset: no messages, not found, kept across loads.
		public static GameObject Prefab (GameObject go)
		{
			if (go.transform.parent != null) {
				go.transform.parent = null;
			}
			foreach (GameObject o in Tree (go)) {
				o.inScene = false;
				objects.Remove (o);
			}
			return go;
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Ceiling (seconds * 30 - 0.001f); i > 0; i--) {
				Step (1f / 30);
			}
		}

		public static void Step (float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (!mb.awoken) {
					mb.Refresh ();
				}
			}
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (mb.live && !mb.started && !mb.destroyed) {
					mb.started = true;
					mb.Call ("Start", null);
				}
			}
			Pointer ();
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (mb.live && mb.started && !mb.destroyed) {
					mb.Call ("Update", null);
				}
			}
			Timers ();
			Physics ();
			foreach (KeyValuePair<float, Object> d in destroyQueue.ToArray ()) {
				if (d.Key <= Time.time + 0.0001f) {
					destroyQueue.Remove (d);
					GameObject go = d.Value as GameObject;
					if (go != null) {
						if (go.transform.parent != null) {
							go.transform.parent.children.Remove (go.transform);
						}
						Kill (go);
					}
				}
			}
			foreach (AsyncOperation op in asyncLoads.ToArray ()) {
				if (op.allowSceneActivation) {
					asyncLoads.Remove (op);
					pendingLoad = op.level;
				}
			}
			if (pendingLoad != null) {
				string level = pendingLoad;
				pendingLoad = null;
				Load (level);
			}
		}

		public static void Reset ()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			destroyQueue.Clear ();
			invokes.Clear ();
			waits.Clear ();
			asyncLoads.Clear ();
			touching.Clear ();
			keysPending.Clear ();
			Scenes.Clear ();
			OpenedUrls.Clear ();
			QuitAsked = false;
			pendingLoad = null;
			hasPointer = pressPending = releasePending = false;
			pressed = hovered = null;
			Input.down = Input.up = Input.held = false;
			Input.keys.Clear ();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			frameCount = 0;
			PlayerPrefs.DeleteAll ();
			AudioListener.volume = 1;
			AudioListener.pause = false;
			RenderTexture.active = null;
			Application.loadedLevelName = "";
			MyAdsManager.Reset ();
		}

		static void Load (string level)
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && !go.keep && !go.destroyed) {
					Kill (go);
				}
			}
			Application.loadedLevelName = level;
			Action build;
			if (Scenes.TryGetValue (level, out build)) {
				build ();
			} else {
				Debug.Log ("No scene builder for " + level + ": the scene is empty");
			}
		}

		static void Kill (GameObject go)
		{
			if (go.destroyed) {
				return;
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (mb.live) {
					mb.live = false;
					mb.Call ("OnDisable", null);
				}
				if (mb.awoken) {
					mb.Call ("OnDestroy", null);
				}
			}
			go.destroyed = true;
			go.components.ForEach (c => c.destroyed = true);
			objects.Remove (go);
			foreach (Transform child in go.transform.children.ToArray ()) {
				Kill (child.gameObject);
			}
		}

		static IEnumerable<GameObject> Tree (GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray ()) {
				foreach (GameObject o in Tree (child.gameObject)) {
					yield return o;
				}
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static void RefreshTree (GameObject go)
		{
			foreach (GameObject o in Tree (go).ToList ()) {
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour> ().ToArray ()) {
					mb.Refresh ();
				}
			}
		}

		// A copy of the object, its children and their components' fields; references inside the copied
		// tree point at the copies. The copy is woken at once.
		internal static GameObject Clone (GameObject original, KeyValuePair<Vector3, Quaternion>? at)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) {
					CopyFields (pair.Key, pair.Value, map);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = at.HasValue ? at.Value.Key : original.transform.position;
			copy.transform.rotation = at.HasValue ? at.Value.Value : original.transform.rotation;
			RefreshTree (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name) { tag = source.tag, active = source.active };
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.parent = parent;
			foreach (Component c in source.components.Skip (1)) {
				Component copy = (Component)Activator.CreateInstance (c.GetType ());
				copy.gameObject = go;
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, go.transform, map);
			}
			return go;
		}

		// Stand-in fields are copied whole, the game's public ones as a scene file keeps them.
		static void CopyFields (Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType (); t != typeof(Object); t = t.BaseType) {
				foreach (System.Reflection.FieldInfo f in t.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || (!f.IsPublic && t.Assembly != typeof(Engine).Assembly)) {
						continue;
					}
					object value = f.GetValue (source);
					Object o = value as Object;
					Object mapped;
					if (o != null && map.TryGetValue (o, out mapped)) {
						value = mapped;
					} else if (value is Object[]) {
						Array items = (Array)((Array)value).Clone ();
						for (int i = 0; i < items.Length; i++) {
							if (items.GetValue (i) != null && map.TryGetValue ((Object)items.GetValue (i), out mapped)) {
								items.SetValue (mapped, i);
							}
						}
						value = items;
					}
					f.SetValue (copy, value);
				}
			}
		}

		internal static void Resume (MonoBehaviour target, IEnumerator routine)
		{
			if (!routine.MoveNext ()) {
				target.coroutines.Remove (routine);
				return;
			}
			// Only a yielded WaitForSeconds delays; any other value, such as a nested coroutine or
			// WaitForEndOfFrame, resumes on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds w = routine.Current as WaitForSeconds;
			waits.Add (new Wait { target = target, routine = routine, due = w == null ? Time.time : Time.time + w.seconds, frame = frameCount });
		}

		static void Timers ()
		{
			foreach (Invocation inv in invokes.OrderBy (i => i.due).ToList ()) {
				if (inv.target.destroyed) {
					invokes.Remove (inv);
				} else if (inv.due <= Time.time + 0.0001f) {
					if (inv.rate < 0) {
						invokes.Remove (inv);
					} else {
						inv.due += Math.Max (inv.rate, 0.0001f);
					}
					inv.target.Call (inv.method, null);
				}
			}
			foreach (Wait w in waits.ToList ()) {
				if (w.target.destroyed || !w.target.coroutines.Contains (w.routine)) {
					waits.Remove (w);
				} else if (w.frame < frameCount && w.due <= Time.time + 0.0001f) {
					waits.Remove (w);
					Resume (w.target, w.routine);
				}
			}
		}

		static void Pointer ()
		{
			Input.down = pressPending;
			Input.up = releasePending;
			Input.held = (Input.held || pressPending) && !releasePending;
			Input.keys.Clear ();
			Input.keys.AddRange (keysPending);
			Input.mousePosition = pointer;
			pressPending = releasePending = false;
			keysPending.Clear ();
			if (!hasPointer) {
				return;
			}
			GameObject under = Hit (pointer);
			if (under != hovered) {
				if (hovered != null) {
					hovered.SendMessage ("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				}
				hovered = under;
				if (under != null) {
					under.SendMessage ("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (Input.down) {
				pressed = under;
				if (under != null) {
					under.SendMessage ("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (Input.up && pressed != null) {
				GameObject target = pressed;
				pressed = null;
				target.SendMessage ("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				if (Hit (pointer) == target) {
					target.SendMessage ("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// The active object nearest the camera (lowest z) whose enabled box holds the point.
		static GameObject Hit (Vector3 point)
		{
			GameObject best = null;
			foreach (BoxCollider2D box in Boxes ()) {
				Rect r = Bounds (box);
				if (point.x >= r.x && point.x <= r.x + r.width && point.y >= r.y && point.y <= r.y + r.height
				    && (best == null || box.transform.position.z <= best.transform.position.z)) {
					best = box.gameObject;
				}
			}
			return best;
		}

		static List<BoxCollider2D> Boxes ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<BoxCollider2D> ()).Where (b => b.enabled).ToList ();
		}

		static Rect Bounds (BoxCollider2D box)
		{
			Vector3 s = box.transform.localScale;
			float sx = Math.Abs (s.x), sy = Math.Abs (s.y);
			Vector3 p = box.transform.position;
			float w = box.size.x * sx, h = box.size.y * sy;
			return new Rect (p.x + box.offset.x * sx - w / 2, p.y + box.offset.y * sy - h / 2, w, h);
		}

		// One box belongs to the other's object or to one of its ancestors, as one body.
		static bool Related (Transform a, Transform b)
		{
			return Under (a, b) || Under (b, a);
		}

		static bool Under (Transform t, Transform ancestor)
		{
			for (; t != null; t = t.parent) {
				if (t == ancestor) {
					return true;
				}
			}
			return false;
		}

		static void Physics ()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in objects.ToArray ()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				if (body != null && go.activeInHierarchy) {
					// Velocity and position advance once per frame by deltaTime rather than on
					// Unity's fixed physics step, and no collider stops or pushes back a body.
					body.velocity.y -= 9.81f * body.gravityScale * dt;
					go.transform.position += (Vector3)(body.velocity * dt);
				}
			}
			List<BoxCollider2D> boxes = Boxes ();
			HashSet<Tuple<BoxCollider2D, BoxCollider2D>> now = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes [i], b = boxes [j];
					if ((a.rigidbody2D == null && b.rigidbody2D == null) || Related (a.transform, b.transform)) {
						continue;
					}
					Rect ra = Bounds (a), rb = Bounds (b);
					if (ra.x < rb.x + rb.width && rb.x < ra.x + ra.width && ra.y < rb.y + rb.height && rb.y < ra.y + ra.height) {
						now.Add (Tuple.Create (a, b));
					}
				}
			}
			foreach (Tuple<BoxCollider2D, BoxCollider2D> pair in now) {
				if (!touching.Contains (pair)) {
					// Every new overlap sends OnTriggerEnter2D, even when neither collider is a
					// trigger, where Unity would send OnCollisionEnter2D; there is no stay or exit
					// message.
					Trigger (pair.Item1, pair.Item2);
					Trigger (pair.Item2, pair.Item1);
				}
			}
			touching = now;
		}

		static void Trigger (Collider2D self, Collider2D other)
		{
			if (self.gameObject.activeInHierarchy && !self.destroyed) {
				foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) {
					mb.Call ("OnTriggerEnter2D", other);
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static bool down, up, held;
		internal static readonly List<KeyCode> keys = new List<KeyCode> ();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2, which Unity reports for the right and
		/// middle buttons, always read false.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetMouseButton (int button) { return button == 0 && (held || down); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel (string name) { Engine.pendingLoad = name; }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			Engine.asyncLoads.Add (op);
			return op;
		}
		/// <summary>
		/// The address is only added to Engine.OpenedUrls; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) { Engine.OpenedUrls.Add (url); }
		/// <summary>
		/// Only Engine.QuitAsked is raised and play goes on, whereas Unity closes the player.
		/// </summary>
		public static void Quit () { Engine.QuitAsked = true; }
	}

	// Progress stays 0.9 until allowSceneActivation; the scene then loads at the end of that frame.
	public class AsyncOperation
	{
		internal string level;
		public bool allowSceneActivation = true;
		public float progress { get { return Engine.asyncLoads.Contains (this) ? 0.9f : 1f; } }
	}
}
