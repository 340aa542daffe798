/*
 * Exercises the painting components by pressing, dragging and releasing over sprites backed by
 * 100x100 textures, then reading pixels back. Filled builds solid textures, Stroke turns a
 * polyline into a drag stepped at 1/30 s per frame, and Layer wires an Eraseable to a two-stage
 * hint chain. The tests check where DrawnFinal paints in each mode, and how Eraseable clears or
 * fills a layer and then passes the hint on only once.
 */
using UnityEngine;
using Xunit;

public class PaintTests : GameTest
{
	static readonly Color red = new Color (1, 0, 0, 1);

	static Texture2D Filled (Color color, int size = 100)
	{
		// Pixels are filled row by row: index i maps to column i % size and row i / size, so for
		// size 10, i = 23 sets pixel (3, 2).
		Texture2D texture = new Texture2D (size, size);
		for (int i = 0; i < size * size; i++) {
			texture.SetPixel (i % size, i / size, color);
		}
		return texture;
	}

	// Presses at the first point, drags through the others in steps of 0.1, then releases.
	static void Stroke (params float[] xy)
	{
		// xy holds x,y pairs. The first pair is the press point, and a single pair gives a stroke
		// with no moves at all.
		Engine.Press (new Vector3 (xy [0], xy [1], 0));
		Engine.Step (1f / 30);
		for (int i = 2; i < xy.Length; i += 2) {
			Vector3 from = new Vector3 (xy [i - 2], xy [i - 1], 0), to = new Vector3 (xy [i], xy [i + 1], 0);
			// Each segment is cut into ceiling(length / 0.1) moves, so the first segment of
			// allOver, which is 1 unit long, gives about ten moves, each a further tenth of the
			// way.
			int steps = (int)System.Math.Ceiling ((to - from).magnitude / 0.1f);
			for (int s = 1; s <= steps; s++) {
				Engine.Move (Vector3.Lerp (from, to, (float)s / steps));
				Engine.Step (1f / 30);
			}
		}
		Engine.Release ();
		Engine.Step (1f / 30);
	}

	/// <summary>
	/// The six points zigzag left and right, climbing from y=-0.35 to 0.45 over x from -0.35 to
	/// 0.65.
	/// </summary>
	static readonly float[] allOver = { -0.35f, -0.35f, 0.65f, -0.35f, 0.65f, 0.05f, -0.35f, 0.05f, -0.35f, 0.45f, 0.65f, 0.45f };

	// A layer with a hint chain behind it: next shows on the first NextHelp, its hint on a second.
	static Eraseable Layer (out GameObject next, out GameObject nextHint)
	{
		MainCamera ();
		GameObject go = Go ("layer");
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<SpriteRenderer> ();
		nextHint = Go ("hint");
		nextHint.SetActive (false);
		next = Go ("next", 5, 5);
		next.AddComponent<BoxCollider2D> ();
		next.AddComponent<ItemControll> ().obHelp = nextHint;
		next.SetActive (false);
		go.AddComponent<ItemControll> ().nextHelp = next;
		return go.AddComponent<Eraseable> ();
	}

	[Fact]
	public void Job25_DrawnFinalPaintsOnlyWhileAThingIsActive ()
	{
		MainCamera ();
		GameObject pen = Go ("pen");
		GameObject table = Go ("table");
		table.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
		table.AddComponent<SpriteRenderer> ().sprite = Sprite.Create (new Texture2D (100, 100), new Rect (0, 0, 100, 100), new Vector2 (0.5f, 0.5f));
		DrawnFinal drawn = table.AddComponent<DrawnFinal> ();
		// CO paints red only where the stroke passes while pen, the only entry in thing2Checks, is
		// active; the far corners stay unpainted.
		drawn.mode = DrawnFinal.MODE.CO;
		drawn.myColor = red;
		drawn.thing2Checks = new GameObject[] { pen };
		Stroke (0, 0, 0.3f, 0);
		Texture2D painted = table.GetComponent<SpriteRenderer> ().sprite.texture;
		Assert.Equal (red, painted.GetPixel (50, 35));
		Assert.Equal (red, painted.GetPixel (62, 40));
		Assert.NotEqual (red, painted.GetPixel (5, 95));
		Assert.NotEqual (red, painted.GetPixel (6, 6));
		// With pen inactive, a similar stroke leaves the texture unchanged at (20,75).
		pen.SetActive (false);
		Stroke (-0.3f, 0.4f, 0, 0.4f);
		Assert.NotEqual (red, painted.GetPixel (20, 75));
		pen.SetActive (true);
		// BIGCO with R 10 paints from a single press. ADDTEXT then stamps the 10x10 yellow texture
		// near the top-left corner.
		drawn.mode = DrawnFinal.MODE.BIGCO;
		drawn.R = 10;
		Stroke (-0.35f, 0.35f);
		Assert.Equal (red, painted.GetPixel (30, 80));
		drawn.mode = DrawnFinal.MODE.ADDTEXT;
		drawn.muc = Filled (Color.yellow, 10);
		Stroke (-0.49f, 0.95f);
		Assert.Equal (Color.yellow, painted.GetPixel (0, 95));
	}

	[Fact]
	public void Job26_EraseableClearsAndFillsThenPassesHintOnce ()
	{
		GameObject next, nextHint;
		Eraseable layer = Layer (out next, out nextHint);
		layer.GetComponent<SpriteRenderer> ().sprite = Sprite.Create (Filled (Color.white), new Rect (0, 0, 100, 100), new Vector2 (0.5f, 0.5f));
		// With canClear, one sweep of allOver is enough to show next and to bring the centre
		// pixel's alpha below 0.02.
		layer.canClear = true;
		Engine.Step (0.1f);
		Stroke (allOver);
		Assert.True (next.activeSelf);
		Assert.True (layer.GetComponent<SpriteRenderer> ().sprite.texture.GetPixel (50, 50).a < 0.02f);
		// A second full sweep must not activate next's hint, so the chain advances only once per
		// layer.
		Stroke (allOver);
		Assert.False (nextHint.activeSelf);

		// Reset gives a fresh scene for the fill half. With canFill, the sweep must copy coverTex
		// pixel for pixel.
		Engine.Reset ();
		layer = Layer (out next, out nextHint);
		layer.coverTex = Filled (red);
		layer.canFill = true;
		Engine.Step (0.1f);
		Stroke (allOver);
		Assert.True (next.activeSelf);
		Assert.Equal (layer.coverTex.GetPixels (), layer.GetComponent<SpriteRenderer> ().sprite.texture.GetPixels ());
	}

	[Fact]
	public void Job26_DraggedPenRubsItsPathAndEachDragStartsANewStroke ()
	{
		GameObject next, nextHint;
		Eraseable layer = Layer (out next, out nextHint);
		layer.GetComponent<SpriteRenderer> ().sprite = Sprite.Create (Filled (Color.white), new Rect (0, 0, 100, 100), new Vector2 (0.5f, 0.5f));
		layer.canClear = true;
		layer.R = 10;
		GameObject sponge = Go ("sponge");
		sponge.transform.localPosition = new Vector3 (-0.3f, -0.3f, -1);
		DrapController drap = sponge.AddComponent<DrapController> ();
		drap.box1 = sponge.AddComponent<BoxCollider2D> ();
		drap.box2 = sponge.AddComponent<BoxCollider2D> ();
		drap.box2.enabled = false;
		// With pen set, rubbing follows the dragged sponge, which starts at the first press point.
		layer.pen = sponge;
		Engine.Step (0.1f);
		Texture2D layerTex = layer.GetComponent<SpriteRenderer> ().sprite.texture;
		Stroke (-0.3f, -0.3f, 0.3f, -0.3f, 0.3f, 0.3f);
		Assert.True (layerTex.GetPixel (45, 15).a < 0.02f && layerTex.GetPixel (75, 45).a < 0.02f);
		// A separate drag up the left side erases its own path but is not joined to the previous
		// stroke's end, so the centre pixel (45,45) stays white.
		Stroke (-0.3f, -0.3f, -0.3f, 0.3f);
		Assert.True (layerTex.GetPixel (15, 45).a < 0.02f);
		Assert.Equal (Color.white, layerTex.GetPixel (45, 45));
	}

	[Fact]
	public void Job26_FillNotFinishedWhileACoverPixelIsMissing ()
	{
		GameObject next, nextHint;
		Eraseable layer = Layer (out next, out nextHint);
		layer.coverTex = Filled (red);
		layer.canFill = true;
		Engine.Step (0.1f);
		// This stroke stops at y=0.05, so the upper rows keep their colour and next stays hidden.
		Stroke (-0.35f, -0.35f, 0.65f, -0.35f, 0.65f, 0.05f, -0.35f, 0.05f);
		Assert.False (next.activeSelf);
		Assert.NotEqual (red, layer.GetComponent<SpriteRenderer> ().sprite.texture.GetPixel (50, 90));
	}
}
