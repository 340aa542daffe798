// Stand-in for Unity's built-in components as plain data: renderers, 2D colliders and body, Animator,
// ParticleSystem, Camera (renders nothing), audio with play timing (AudioSource, AudioClip, AudioListener),
// Material and UI.Image.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public abstract class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;
	}

	// Moved by the frame loop: velocity, plus gravity 9.81 × gravityScale downwards.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public void AddForce (Vector2 force, ForceMode2D mode)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Animator : Behaviour
	{
		[System.NonSerialized] Dictionary<string, int> ints = new Dictionary<string, int> ();
		public void SetInteger (string name, int value) { ints [name] = value; }
		public int GetInteger (string name) { int v; return ints.TryGetValue (name, out v) ? v : 0; }
	}

	public class ParticleSystem : Component
	{
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
		public RenderTexture targetTexture;

		// The active camera tagged MainCamera.
		public static Camera main {
			get {
				GameObject go = Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera> () != null);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		// Screen and world units are one.
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }

		// No renderer is rebuilt: the target keeps the pixels it holds.
		public void Render () { }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	// Playing from the start of play until the clip's length has passed, unless it loops; never while paused.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		[System.NonSerialized] float startAt = -1;

		public void Play () { PlayDelayed (0); }
		public void PlayDelayed (float delay) { startAt = Time.time + delay; }
		public void Stop () { startAt = -1; }
		public void Pause () { startAt = -1; }
		public bool isPlaying {
			get {
				return startAt >= 0 && clip != null && !AudioListener.pause && Time.time >= startAt - 0.0001f
				&& (loop || Time.time < startAt + clip.length);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Vector2 size;
		public void SetNativeSize ()
		{
			size = sprite == null ? new Vector2 (0, 0) : new Vector2 (sprite.rect.width, sprite.rect.height);
		}
	}
}
