// The tests' one shared helper: builds scene objects with field values, as a scene file would.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from Engine.Reset. The
	/// engine's state is static, which is why parallel runs are switched off above.
	/// </summary>
	protected GameTest () { Engine.Reset (); }

	protected static GameObject Go (string name, float x = 0, float y = 0, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject (name);
		// The parent is set first because its setter keeps the world position. The localPosition
		// written next then places x and y relative to that parent.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0);
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	protected static Sprite Art (int width = 1, int height = 1)
	{
		Texture2D texture = new Texture2D (width, height);
		return Sprite.Create (texture, new Rect (0, 0, width, height), new Vector2 (0.5f, 0.5f));
	}

	protected static AudioSource Sound (GameObject go, float seconds = 1)
	{
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = AudioClip.Create ("clip", (int)(seconds * 100), 1, 100, false);
		return source;
	}

	protected static GameObject MainCamera ()
	{
		GameObject cam = Go ("Main Camera", tag: "MainCamera");
		cam.AddComponent<Camera> ();
		return cam;
	}

	protected static void Tap (float x, float y)
	{
		Engine.Press (new Vector3 (x, y, 0));
		Engine.Step (1f / 30);
		Engine.Release ();
		Engine.Step (1f / 30);
	}
}
