/*
 * Drives the dress-up scripts through the Engine as a player would. Each test builds a small scene
 * with the helpers below, steps the frame loop once, then taps buttons with Tap or sends messages
 * directly. It then checks which sprite a SpriteRenderer shows, which objects are active, and
 * colours, PlayerPrefs and banner state. Parts are UseImageControl objects holding a sprite array,
 * and buttons are ButtonChangeImage objects at y = 5 with a mess string such as ChangeImage or
 * SetImage. GameTest resets the Engine before every test.
 */
using UnityEngine;
using Xunit;

public class DressTests : GameTest
{
	/// <summary>
	/// Each sprite wraps its own 1×1 texture, so Assert.Same can tell the entries apart by
	/// reference.
	/// </summary>
	static Sprite[] Arts (int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++) {
			s [i] = Art ();
		}
		return s;
	}

	/// <summary>
	/// The SpriteRenderer is added before UseImageControl, and sprite is set only after
	/// AddComponent returns. Shown later reads the renderer's sprite to tell which entry of s is
	/// displayed.
	/// </summary>
	static UseImageControl Part (string name, Sprite[] s, float x = 0, string tag = null, Transform parent = null)
	{
		GameObject go = Go (name, x, 0, parent, tag);
		go.AddComponent<SpriteRenderer> ();
		UseImageControl part = go.AddComponent<UseImageControl> ();
		part.sprite = s;
		return part;
	}

	// A piece to snap on: a collider, an effect and a child that EndMove removes.
	static GameObject Piece (string name, float x, string tag, GameObject effect, Transform parent = null)
	{
		UseImageControl piece = Part (name, null, x, tag, parent);
		piece.effect = effect;
		piece.gameObject.AddComponent<BoxCollider2D> ();
		Go ("shadow", 0, 0, piece.transform);
		return piece.gameObject;
	}

	static ButtonChangeImage Button (float x, GameObject change, string mess, int max = 0)
	{
		// The name joins mess and x, so two buttons with the same mess still get different names.
		// The box collider at y = 5 is what Tap (x, 5) presses.
		GameObject go = Go (mess + x, x, 5);
		go.AddComponent<BoxCollider2D> ();
		ButtonChangeImage button = go.AddComponent<ButtonChangeImage> ();
		button.obChange = change;
		button.mess = mess;
		button.maxIndex = max;
		return button;
	}

	static Sprite Shown (Component part)
	{
		return part.GetComponent<SpriteRenderer> ().sprite;
	}

	[Fact]
	public void Job14_ButtonsChangeThePartsPicture ()
	{
		Sprite[] s = Arts (3);
		UseImageControl part = Part ("part", s);
		UseImageControl multi = Part ("multi", s, 8);
		// multi starts inactive and follows part through checkMulti. It must show nothing until
		// the Active button turns it on, and then show part's current picture, s[2].
		ButtonChangeImage follow = multi.gameObject.AddComponent<ButtonChangeImage> ();
		follow.obChange = part.gameObject;
		follow.checkMulti = true;
		follow.multiIndex = 1;
		multi.gameObject.SetActive (false);
		GameObject a = Go ("a"), b = Go ("b"), group = Go ("group");
		group.AddComponent<UseSubGameobject> ().subs = new[] { a, b };
		Button (0, part.gameObject, "ChangeImage", 3);
		Button (2, part.gameObject, "SetImage", 2);
		Button (4, group, "ChangeCa", 2);
		Button (6, multi.gameObject, "Active");
		Engine.Step (0.1f);
		Tap (0, 5);
		Assert.Same (s [1], Shown (part));
		Tap (0, 5);
		// Four taps of the ChangeImage button with maxIndex 3 must end on s[0] again. The
		// half-second runs space the later taps apart in time.
		Engine.Run (0.5f);
		Tap (0, 5);
		Engine.Run (0.5f);
		Tap (0, 5);
		Assert.Same (s [0], Shown (part));
		Tap (2, 5);
		Assert.Same (s [2], Shown (part));
		Tap (4, 5);
		Assert.True (b.activeSelf && !a.activeSelf);
		Assert.Null (Shown (multi));
		Tap (6, 5);
		Engine.Step (0.1f);
		Assert.True (multi.gameObject.activeSelf);
		Assert.Same (s [2], Shown (multi));
	}

	[Fact]
	public void Job15_ChangeColorDyesHairAndKeepsIt ()
	{
		GameObject hair = Part ("hair", null).gameObject;
		Color cl = new Color (0.2f, 0.4f, 0.6f, 1);
		// The dye colour must reach both the hair's renderer and the static ConfigChar.mautoc,
		// which holds it beyond this object.
		Button (0, hair, "ChangeColor").cl = cl;
		Engine.Step (0.1f);
		Tap (0, 5);
		Assert.Equal (cl, hair.GetComponent<SpriteRenderer> ().color);
		Assert.Equal (cl, ConfigChar.mautoc);
	}

	[Fact]
	public void Job16_PickStoredAndShownInNextScene ()
	{
		Sprite[] s = Arts (3);
		UseImageControl top = Part ("top", s);
		top.ao = true;
		Button (0, top.gameObject, "SetImage", 2);
		// The builder for scene Man2 makes a fresh top with ao set. After LoadLevel and one step,
		// that top must show s[2], the pick saved under the PlayerPrefs key ao.
		Engine.Scenes ["Man2"] = () => Part ("top", s).ao = true;
		Engine.Step (0.1f);
		Tap (0, 5);
		Assert.Equal (2, PlayerPrefs.GetInt ("ao"));
		Application.LoadLevel ("Man2");
		Engine.Run (0.1f);
		Assert.Same (s [2], Shown (GameObject.Find ("top").transform));
	}

	[Fact]
	public void Job17_EndButtonHidesBannerAndShowsMenus ()
	{
		Go ("LoadAdsApp").AddComponent<TestConnect> ().Connected = true;
		FullScreen full = MainCamera ().AddComponent<FullScreen> ();
		GameObject menu1 = Go ("menu1"), menu2 = Go ("menu2");
		menu1.SetActive (false);
		menu2.SetActive (false);
		// The End button has no obChange. With isEnd and both menus set, one tap must hide the
		// banner from ShowBanner, clear FullScreen.EnableBanner and activate both menus.
		ButtonChangeImage end = Button (0, null, "End");
		end.isEnd = true;
		end.menu1 = menu1;
		end.menu2 = menu2;
		MyAdsManager.ShowBanner ();
		Engine.Step (0.1f);
		Tap (0, 5);
		Assert.False (MyAdsManager.BannerShown);
		Assert.False (full.EnableBanner);
		Assert.True (menu1.activeSelf && menu2.activeSelf);
	}

	[Fact]
	public void Job18_CreatePreSpawnsItemAndLocksSiblings ()
	{
		Sprite[] s = Arts (2);
		GameObject item = Part ("item", s).gameObject;
		Engine.Prefab (item);
		GameObject group = Go ("group");
		GameObject[] subs = { Go ("b0", 0, 5, group.transform), Go ("b1", 2, 5, group.transform) };
		subs [0].AddComponent<BoxCollider2D> ();
		subs [1].AddComponent<BoxCollider2D> ();
		group.AddComponent<UseSubGameobject> ().subs = subs;
		ButtonDressup dress = subs [0].AddComponent<ButtonDressup> ();
		dress.preItem = item;
		dress.level = 1;
		Engine.Step (0.1f);
		// The tap must create item(Clone) at b0's position (0, 5, 0), showing s[1] for level 1. It
		// must also lock the sibling b1 until two more seconds have run.
		Tap (0, 5);
		GameObject copy = GameObject.Find ("item(Clone)");
		Assert.Equal (new Vector3 (0, 5, 0), copy.transform.position);
		Assert.Same (s [1], Shown (copy.transform));
		Assert.False (subs [1].GetComponent<BoxCollider2D> ().enabled);
		Engine.Run (2);
		Assert.True (subs [1].GetComponent<BoxCollider2D> ().enabled);
	}

	[Fact]
	public void Job23_EndMoveTakesThePlaceAndDressHidesTop ()
	{
		GameObject sound = Go ("sound", tag: "RandomSound");
		sound.AddComponent<SoundList> ().clips = new[] { Sound (sound).clip };
		GameObject spark = Go ("spark");
		Engine.Prefab (spark);
		GameObject body = Go ("body", 5);
		// old sits under body, so its world position is (5, 0, 0), while top starts 0.5 to the
		// right of that.
		GameObject old = Piece ("old", 0, "ao", spark, body.transform);
		GameObject top = Piece ("top", 5.5f, "ao", spark);
		top.AddComponent<Rigidbody2D> ().gravityScale = 0;
		GameObject quan = Piece ("quan", -5, "quan", spark);
		GameObject dress = Piece ("dress", 10, "vay", spark);
		Engine.Step (0.1f);
		// After EndMove, top must take old's place at (5, 0, 0) and become body's child. It must
		// also remove old and its own shadow child, spawn a spark copy and hide the dress. The
		// dress's own EndMove must then hide both top and quan.
		top.SendMessage ("EndMove");
		Engine.Step (0.1f);
		Assert.Equal (new Vector3 (5, 0, 0), top.transform.position);
		Assert.Same (body.transform, top.transform.parent);
		// Object's == treats a destroyed object as null, so this checks that old is gone.
		Assert.True (old == null);
		Assert.Equal (0, top.transform.childCount);
		Assert.NotNull (GameObject.Find ("spark(Clone)"));
		Assert.False (dress.renderer.enabled);
		dress.SendMessage ("EndMove");
		Assert.False (top.renderer.enabled || quan.renderer.enabled);
	}

	[Fact]
	public void Job14_HairstyleStepPastItsGroupIsRefused ()
	{
		Sprite[] s = Arts (9);
		UseImageControl hair = Part ("hair", s);
		hair.id = 1;
		Button (0, hair.gameObject, "ChangeKieuToc", 1);
		Button (2, hair.gameObject, "ChangeTocXoan", 6);
		Engine.Step (0.1f);
		// Nine sprites are used. Two taps of ChangeKieuToc with maxIndex 1 must end on s[2], and
		// two taps of ChangeTocXoan with maxIndex 6 must end on s[8], the last entry.
		Tap (0, 5);
		Tap (0, 5);
		Assert.Same (s [2], Shown (hair));
		Tap (2, 5);
		Tap (2, 5);
		Assert.Same (s [8], Shown (hair));
	}
}
