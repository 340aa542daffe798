/*
 * Tests the drag-and-touch scripts by feeding pointer input to the Engine. Grab, Point and Drop
 * each set one input and advance a single 1/30 s frame, while Engine.Run covers the timed parts.
 * Targets are tagged boxes with a gravity-free Rigidbody2D, and draggers get two colliders, an
 * Animator and a sound. The checks cover where an item ends up, which colliders are on, which hint
 * and next objects are active, and animator state, sorting order, alpha and scale.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
	static void Grab (float x, float y)
	{
		Engine.Press (new Vector3 (x, y, 0));
		Engine.Step (1f / 30);
	}

	static void Point (float x, float y)
	{
		Engine.Move (new Vector3 (x, y, 0));
		Engine.Step (1f / 30);
	}

	static void Drop ()
	{
		Engine.Release ();
		Engine.Step (1f / 30);
	}

	// A box that a tagged item touches; its body lets the touch count, and stays put.
	static GameObject Target (string name, float x, float y, string tag = "Target")
	{
		GameObject go = Go (name, x, y, tag: tag);
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<Rigidbody2D> ().gravityScale = 0;
		return go;
	}

	static GameObject Off (string name)
	{
		GameObject go = Go (name);
		go.SetActive (false);
		return go;
	}

	// A drag item with a press box and a touch box (off until picked up).
	static T Drag<T> (string name, float y, out BoxCollider2D box1, out BoxCollider2D box2) where T : MonoBehaviour, new()
	{
		GameObject go = Go (name, 0, y);
		box1 = go.AddComponent<BoxCollider2D> ();
		box2 = go.AddComponent<BoxCollider2D> ();
		// The touch box starts off, and T is added last on top of the parts it is later wired to.
		// Both boxes come back through the out parameters so the test can wire them up and check
		// them.
		box2.enabled = false;
		go.AddComponent<Animator> ();
		Sound (go);
		return go.AddComponent<T> ();
	}

	[Fact]
	public void Job19_DragPicksUpFollowsAndStaysOnTarget ()
	{
		MainCamera ();
		GameObject hint = Go ("hint"), targetHint = Off ("targetHint"), next = Off ("next");
		Target ("target", 3, 0).AddComponent<SpriteRenderer> ().sortingOrder = 7;
		BoxCollider2D box1, box2;
		DrapController item = Drag<DrapController> ("item", 0, out box1, out box2);
		item.gameObject.AddComponent<SpriteRenderer> ();
		item.checkTag = "Target";
		item.mess = "ChangePos";
		item.obHelp = hint;
		item.obHelpTarget = targetHint;
		item.obNext = next;
		item.box1 = box1;
		item.box2 = box2;
		Engine.Step (0.1f);
		// Picking the item up at its own spot must hide the hint, show the target hint and swap
		// colliders, turning box1 off and box2 on.
		Grab (0, 0);
		Assert.False (hint.activeSelf);
		Assert.True (targetHint.activeSelf);
		Assert.True (!box1.enabled && box2.enabled);
		Point (1, 1);
		Assert.Equal (new Vector3 (1, 1, 0), item.transform.position);
		Point (3, 0);
		// Dropped over the target at (3, 0), the item must stay there and copy the target
		// renderer's sortingOrder 7. It must also hide the target hint, show next and leave both
		// boxes off.
		Drop ();
		Assert.Equal (new Vector3 (3, 0, 0), item.transform.position);
		Assert.Equal (7, item.GetComponent<SpriteRenderer> ().sortingOrder);
		Assert.False (targetHint.activeSelf);
		Assert.True (next.activeSelf);
		Assert.True (!box1.enabled && !box2.enabled);
	}

	[Fact]
	public void Job20_DrapAniPlaysOnTouchThenGoesHome ()
	{
		MainCamera ();
		Target ("target", 3, 0);
		BoxCollider2D box1, box2;
		DrapAni item = Drag<DrapAni> ("item", 0, out box1, out box2);
		item.checkTag = "Target";
		item.col1 = box1;
		item.col2 = box2;
		item.source = item.GetComponent<AudioSource> ();
		Engine.Step (0.1f);
		Grab (0, 0);
		// Reaching the target must set the animator's state to 1 and play the sound. Moving on to
		// (4, 1) must leave the item pinned at (3, 0).
		Point (3, 0);
		Animator ani = item.GetComponent<Animator> ();
		Assert.Equal (1, ani.GetInteger ("state"));
		Assert.True (item.source.isPlaying);
		Point (4, 1);
		Assert.Equal (new Vector3 (3, 0, 0), item.transform.position);
		// After SetDefault the item follows the pointer again with state 0. Dropping it then sends
		// it home to the origin with box1 on and box2 off.
		item.SendMessage ("SetDefault");
		Point (5, 1);
		Assert.Equal (0, ani.GetInteger ("state"));
		Assert.Equal (new Vector3 (5, 1, 0), item.transform.position);
		Drop ();
		Assert.Equal (Vector3.zero, item.transform.position);
		Assert.True (box1.enabled && !box2.enabled);
	}

	[Fact]
	public void Job21_ShowerPulsesItsSprayAndSnapsBack ()
	{
		MainCamera ();
		GameObject next = Off ("next");
		GameObject shower = Go ("shower");
		shower.AddComponent<BoxCollider2D> ();
		shower.AddComponent<Animator> ();
		GameObject spray = Go ("spray", 0, 0, shower.transform);
		BoxCollider2D box = spray.AddComponent<BoxCollider2D> ();
		box.enabled = false;
		spray.SetActive (false);
		shower.AddComponent<Voisen> ().obNext = next;
		Engine.Step (0.1f);
		Grab (0, 0);
		Assert.True (spray.activeSelf);
		Point (2, 2);
		Assert.Equal (new Vector3 (2, 2, 0), shower.transform.position);
		// Sampled at 0.2, 0.4 and 0.6 s of holding, the spray's box must read off, on, off.
		bool[] seen = new bool[3];
		for (int i = 0; i < 3; i++) {
			Engine.Run (0.2f);
			seen [i] = box.enabled;
		}
		Assert.Equal (new[] { false, true, false }, seen);
		Drop ();
		Assert.Equal (Vector3.zero, shower.transform.position);
		Assert.False (spray.activeSelf);
		// MoveToSave must leave next hidden after 0.5 s but show it by 1.1 s.
		shower.SendMessage ("MoveToSave");
		Engine.Run (0.5f);
		Assert.False (next.activeSelf);
		Engine.Run (0.6f);
		Assert.True (next.activeSelf);
	}

	[Fact]
	public void Job22_SprayTouchesFadeDirtAndDropALeaf ()
	{
		MainCamera ();
		GameObject shower = Go ("shower");
		shower.AddComponent<BoxCollider2D> ();
		GameObject spray = Go ("spray", 0, 0, shower.transform, "Tool");
		spray.AddComponent<BoxCollider2D> ().enabled = false;
		spray.SetActive (false);
		shower.AddComponent<Voisen> ();
		GameObject dirt = Target ("dirt", 3, 0, "Dirt"), leaf = Target ("leaf", 3, 0, "Dirt");
		dirt.AddComponent<SpriteRenderer> ();
		ImageControl fade = dirt.AddComponent<ImageControl> (), fall = leaf.AddComponent<ImageControl> ();
		fade.checktag = fall.checktag = "Tool";
		fade.mess = "Hidden2";
		fall.mess = "RungLong";
		Engine.Step (0.1f);
		Grab (0, 0);
		// Move sets the pointer without a frame, so the Run (1f) that follows holds the spray, a
		// child of the shower, over both targets at (3, 0) for one second. After it, the dirt's
		// alpha must be 0.3 to three decimals with its box still on, and the leaf must be below y
		// = -0.1.
		Engine.Move (new Vector3 (3, 0, 0));
		Engine.Run (1f);
		Assert.Equal (0.3f, dirt.GetComponent<SpriteRenderer> ().color.a, 3);
		Assert.True (dirt.GetComponent<BoxCollider2D> ().enabled);
		Assert.True (leaf.transform.position.y < -0.1f);
		// 0.6 s later the dirt's box must be off and the leaf destroyed, which the null comparison
		// detects.
		Engine.Run (0.6f);
		Assert.False (dirt.GetComponent<BoxCollider2D> ().enabled);
		Assert.True (leaf == null);
	}

	[Fact]
	public void Job24_GroupHintPassesToItemThenButtonPulses ()
	{
		GameObject group = Go ("group"), groupHint = Go ("groupHint"), itemHint = Off ("itemHint");
		GameObject button = Off ("button");
		button.AddComponent<ButtonController> ();
		GameObject item = Go ("item", 0, 0, group.transform), small = Go ("small", 2, 0, group.transform);
		BoxCollider2D box = item.AddComponent<BoxCollider2D> (), smallBox = small.AddComponent<BoxCollider2D> ();
		small.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
		ItemControll control = item.AddComponent<ItemControll> ();
		control.obHelp = itemHint;
		control.nextHelp = button;
		small.AddComponent<ItemControll> ().obHelp = Off ("smallHint");
		UseSubGameobject use = group.AddComponent<UseSubGameobject> ();
		use.subs = new[] { item, small };
		use.obHelp = groupHint;
		Engine.Step (0.1f);
		// DisableBoxAll2 must hide the group hint and switch off the boxes of both subs at once.
		group.SendMessage ("DisableBoxAll2");
		Assert.False (groupHint.activeSelf);
		Assert.True (!box.enabled && !smallBox.enabled);
		// After 1.6 s item must have its hint shown and its box back, while small, scaled to 0.3
		// above, keeps its box off.
		Engine.Run (1.6f);
		Assert.True (itemHint.activeSelf && box.enabled);
		Assert.False (smallBox.enabled);
		item.SendMessage ("NextHelp");
		Assert.False (itemHint.activeSelf);
		// The first NextHelp has hidden item's hint, and 0.3 s later the button must be shown at
		// scale 1. A second NextHelp makes it grow above 1.05, and NotHelp freezes the scale where
		// it is.
		Engine.Run (0.3f);
		Assert.True (button.activeSelf);
		Assert.Equal (1f, button.transform.localScale.y);
		item.SendMessage ("NextHelp");
		Engine.Run (0.3f);
		Assert.True (button.transform.localScale.y > 1.05f);
		button.SendMessage ("NotHelp");
		float scale = button.transform.localScale.y;
		Engine.Run (0.3f);
		Assert.Equal (scale, button.transform.localScale.y);
		GameObject shelf = Go ("shelf", 0, 0, null, "Shelf");
		small.GetComponent<ItemControll> ().tagParent = "Shelf";
		// With tagParent set to Shelf, Next must move small under the object tagged Shelf.
		small.SendMessage ("Next");
		Assert.Equal (shelf.transform, small.transform.parent);
	}

	[Fact]
	public void Job19_DragReleasedOffTargetGoesBack ()
	{
		MainCamera ();
		Target ("target", 6, 0);
		BoxCollider2D box1, box2, col1, col2;
		DrapController drap = Drag<DrapController> ("drap", 0, out box1, out box2);
		drap.checkTag = "Target";
		drap.box1 = box1;
		drap.box2 = box2;
		DrapAni ani = Drag<DrapAni> ("ani", 2, out col1, out col2);
		ani.checkTag = "Target";
		ani.col1 = col1;
		ani.col2 = col2;
		GameObject shower = Go ("shower", 0, 4);
		shower.AddComponent<BoxCollider2D> ();
		Go ("spray", 0, 0, shower.transform).SetActive (false);
		shower.AddComponent<Voisen> ();
		Engine.Step (0.1f);
		// The homes are (0, 0), (0, 2) and (0, 4). Each item is grabbed there and dragged to x =
		// -3, away from the target at (6, 0), and must return home on release.
		foreach (Transform t in new[] { drap.transform, ani.transform, shower.transform }) {
			Vector3 home = t.position;
			Grab (home.x, home.y);
			Point (-3, home.y);
			Assert.Equal (-3f, t.position.x);
			Drop ();
			Assert.Equal (home, t.position);
		}
		// After the three misses, both draggers have their press box on and their touch box off
		// again.
		Assert.True (box1.enabled && !box2.enabled && col1.enabled && !col2.enabled);
	}
}
