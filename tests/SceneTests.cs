/*
 * Covers scene-level components: character picking, photo capture and saving, panel switching and
 * page swipes, rubbish pickup, blinking and lip motion, moving decorations, an object kept across
 * scene loads, and bound painting mirrored onto a second sprite. Helpers place tappable
 * ButtonControllers on the x axis with close and open targets, build three MoveDCH characters
 * wired to swap, and drag horizontally in three moves. Until runs simulated time up to an absolute
 * time, so the blinking and decoration tests read as a timeline.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	static readonly Color red = new Color (1, 0, 0, 1);

	/// <summary>
	/// Runs only the remaining time: at Time.time 0.4, Until (0.7f) runs 0.3 s. A target that has
	/// already passed gives a negative duration.
	/// </summary>
	static void Until (float time)
	{
		Engine.Run (time - Time.time);
	}

	/// <summary>
	/// Each button is named after its state. obClose and obOpen are the objects that state hides
	/// and shows.
	/// </summary>
	static ButtonController Button (float x, ButtonController.State state, GameObject close = null, GameObject open = null)
	{
		GameObject go = Go (state.ToString (), x, 0);
		go.AddComponent<BoxCollider2D> ();
		ButtonController button = go.AddComponent<ButtonController> ();
		button.curentState = state;
		button.obClose = close;
		button.obOpen = open;
		return button;
	}

	/// <summary>
	/// Three equal moves from fromX to toX, then 0.6 s so any slide started by the release can
	/// settle. From 0 to 2, the moves land at 2/3, 4/3 and 2.
	/// </summary>
	static void Drag (float fromX, float toX, float y)
	{
		Engine.Press (new Vector3 (fromX, y, 0));
		Engine.Step (1f / 30);
		for (int i = 1; i < 4; i++) {
			Engine.Move (new Vector3 (fromX + (toX - fromX) * i / 3, y, 0));
			Engine.Step (1f / 30);
		}
		Engine.Release ();
		Engine.Run (0.6f);
	}

	static Transform[] Chars ()
	{
		Transform[] t = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// The characters sit at x 0, 2 and 4; only the middle one knows its neighbours,
			// through one and two.
			GameObject go = Go ("char" + i, i * 2, 0);
			go.AddComponent<BoxCollider2D> ();
			go.AddComponent<MoveDCH> ().index = i;
			t [i] = go.transform;
		}
		t [1].GetComponent<MoveDCH> ().one = t [0];
		t [1].GetComponent<MoveDCH> ().two = t [2];
		return t;
	}

	[Fact]
	public void Job09_TapPicksAtOnceOrAfterSwapping ()
	{
		Transform[] t = Chars ();
		// Tapping the middle character starts a swap. At 0.4 s it is partway toward x=0. By 1.1 s
		// Man1 has loaded with IndexChar 1, and char1, char2 and char0 stand at 0, 2 and 4.
		Tap (2, 0);
		Engine.Run (0.4f);
		Assert.InRange (t [1].position.x, 0.5f, 1.5f);
		Assert.Equal ("", Application.loadedLevelName);
		Engine.Run (0.7f);
		Assert.Equal ("Man1", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("IndexChar"));
		Assert.True (t [1].position.x == 0 && t [2].position.x == 2 && t [0].position.x == 4);
		// With a fresh set, tapping the character already at x=0 picks it at once and destroys it,
		// which Unity's overloaded == reports as null.
		t = Chars ();
		Tap (0, 0);
		Assert.Equal (0, PlayerPrefs.GetInt ("IndexChar"));
		Assert.True (t [0] == null);
	}

	[Fact]
	public void Job27_CaptureShowsPhotoAndSaveWritesPng ()
	{
		Go ("Main Camera1").AddComponent<Camera> ();
		GameObject frame = Go ("frame"), photo = Go ("photo", 0, 0, frame.transform), shadow = Go ("shadow", 0, 0, frame.transform), hint = Go ("hint");
		photo.AddComponent<SpriteRenderer> ();
		ImageControl image = frame.AddComponent<ImageControl> ();
		image.duplicate = photo;
		image.shadow = shadow;
		shadow.SetActive (false);
		frame.SetActive (false);
		hint.SetActive (false);
		ButtonController capture = Button (0, ButtonController.State.Capture, null, frame);
		// The 8x6 render texture sets the photo size, so the captured sprite's texture is 8 pixels
		// wide.
		capture.rt = new RenderTexture (8, 6, 24);
		capture.source = Sound (capture.gameObject);
		Button (2, ButtonController.State.Save, frame).nextHelp = hint;
		// The directory is created if missing and its existing files are listed, so the finally
		// block removes only the files this test added, and removes the directory only if the test
		// made it.
		const string dir = "/mnt/sdcard";
		bool made = !Directory.Exists (dir);
		Directory.CreateDirectory (dir);
		string[] before = Directory.GetFiles (dir);
		try {
			Tap (0, 0);
			Assert.True (frame.activeSelf && shadow.activeSelf);
			Assert.Equal (8, photo.GetComponent<SpriteRenderer> ().sprite.texture.width);
			Tap (2, 0);
			Assert.True (!frame.activeSelf && hint.activeSelf);
			string saved = Assert.Single (Directory.GetFiles (dir, "*.png").Except (before));
			// The single new .png must start with the fixed eight-byte header given here.
			Assert.Equal (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes (saved).Take (8).ToArray ());
		} finally {
			foreach (string file in Directory.GetFiles (dir).Except (before)) {
				File.Delete (file);
			}
			if (made) {
				Directory.Delete (dir);
			}
		}
	}

	[Fact]
	public void Job28_PanelsSwitchAndPagesSwipe ()
	{
		MainCamera ();
		// pages starts at x -1440; the three swipes leave it at -960, a net shift of 480.
		GameObject a = Go ("a"), b = Go ("b"), hint = Go ("hint"), next = Go ("next", 9, 9), pages = Go ("pages", -1440, 0);
		b.SetActive (false);
		hint.SetActive (false);
		next.SetActive (false);
		next.AddComponent<ButtonController> ();
		pages.AddComponent<UiNext> ();
		ButtonController state = Button (0, ButtonController.State.NextState, a, b);
		state.nextButton = next;
		Button (2, ButtonController.State.ShowOb, b, a).nextButton = next;
		Button (4, ButtonController.State.Close, a, b).nextHelp = hint;
		GameObject dialog = Go ("dialog", 6, 0);
		dialog.AddComponent<BoxCollider2D> ();
		OpenDialog open = dialog.AddComponent<OpenDialog> ();
		open.dialogOpen = a;
		open.close = new[] { b };
		// NextState hides a, shows b and next, and hides its own button. ShowOb reverses the
		// panels and, after 0.3 s, next has grown past scale 1.05. Close swaps the panels back and
		// shows hint, and the dialog tap reopens a.
		Tap (0, 0);
		Assert.True (!a.activeSelf && b.activeSelf && next.activeSelf && !state.gameObject.activeSelf);
		Tap (2, 0);
		Engine.Run (0.3f);
		Assert.True (a.activeSelf && !b.activeSelf && next.transform.localScale.x > 1.05f);
		Tap (4, 0);
		Assert.True (!a.activeSelf && b.activeSelf && hint.activeSelf);
		Tap (6, 0);
		Assert.True (a.activeSelf && !b.activeSelf);
		Drag (0, -2, -3);
		Drag (0, 2, -3);
		Drag (0, 2, 0);
		Assert.Equal (-960, pages.transform.localPosition.x, 3);
	}

	[Fact]
	public void Job28_ContinueMovesTheStripThenHidesItsButton ()
	{
		GameObject strip = Go ("strip", -4, 5), back = Go ("back", 6, 0);
		// Continue stores level 3 as IndexChar and moves strip. The first tap shifts it 5 left to
		// -9 with the button still usable; the second shifts it 3 more to -12 and hides the
		// button.
		ButtonController button = Button (0, ButtonController.State.Continue, back, strip);
		button.level = 3;
		Tap (0, 0);
		Engine.Run (1);
		Assert.Equal (-9, strip.transform.position.x, 3);
		Assert.True (button.GetComponent<BoxCollider2D> ().enabled && back.activeSelf && button.gameObject.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("IndexChar"));
		Tap (0, 0);
		Engine.Run (1);
		Assert.Equal (-12, strip.transform.position.x, 3);
		Assert.False (button.gameObject.activeSelf);
	}

	[Fact]
	public void Job29_TappedRubbishFlipsIntoBinAndPassesHint ()
	{
		GameObject go = Go ("rubbish"), hint = Go ("hint"), wet = Go ("wet", 0, 3);
		hint.SetActive (false);
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<ItemControll> ().nextHelp = hint;
		NhatRacController rubbish = go.AddComponent<NhatRacController> ();
		rubbish.endPoint = new Vector3 (3, 0, 0);
		rubbish.y = 1;
		rubbish.time = 0.5f;
		rubbish.effect = Engine.Prefab (Go ("effect"));
		wet.AddComponent<BoxCollider2D> ();
		wet.AddComponent<Animator> ();
		NhatRacController water = wet.AddComponent<NhatRacController> ();
		water.water = true;
		water.vot = Engine.Prefab (Go ("bucket"));
		Tap (0, 0);
		// By 0.75 s the rubbish is at x=3, above y=1 and turned past 90 degrees. One more second
		// hides it, shows hint and spawns the effect clone at (3,-1,0).
		Engine.Run (0.75f);
		Assert.Equal (3, go.transform.position.x, 3);
		Assert.True (go.transform.position.y > 1 && go.transform.rotation.eulerAngles.z > 90);
		Engine.Run (1);
		Assert.True (!go.activeSelf && hint.activeSelf);
		Assert.Equal (new Vector3 (3, -1, 0), GameObject.Find ("effect(Clone)").transform.position);
		// Tapping the water item parents it under a new bucket clone, and Chuot sets its Animator
		// state to 1.
		Tap (0, 3);
		Assert.Equal ("bucket(Clone)", wet.transform.parent.gameObject.name);
		wet.SendMessage ("Chuot");
		Assert.Equal (1, wet.GetComponent<Animator> ().GetInteger ("state"));
	}

	[Fact]
	public void Job30_EyesBlinkCloseForSpaAndMouthTalks ()
	{
		GameObject face = Go ("face"), eyes = Go ("eyes", 0, 0, face.transform), mouth = Go ("mouth", 0, -5), spa = Go ("spa", 7, 0, tag: "Spa");
		face.AddComponent<BoxCollider2D> ();
		IdleChar idle = face.AddComponent<IdleChar> ();
		idle.mi = eyes;
		idle.delayTime = 2;
		idle.checkSpa = true;
		idle.listTag = new[] { "Spa" };
		spa.AddComponent<BoxCollider2D> ();
		// The Spa-tagged body moves left at 1 unit per second from x=7 with gravity off, toward
		// the face at the origin.
		Rigidbody2D body = spa.AddComponent<Rigidbody2D> ();
		body.gravityScale = 0;
		body.velocity = new Vector2 (-1, 0);
		SpriteRenderer lips = mouth.AddComponent<SpriteRenderer> ();
		Learn learn = mouth.AddComponent<Learn> ();
		learn.mo = Art ();
		learn.mim = Art ();
		learn.source = Sound (mouth, 1);
		// On the timeline, the eyes are shut at 0.4 s and open at 2.1 s, closed again at 2.3 s and
		// open at 2.5 s, shut at 4 and open at 6.5, still open at 10.9 and shut at 11.2. Meanwhile
		// the lips go from mo to mim and back by 2.1 s.
		Until (0.4f);
		Assert.True (!eyes.activeSelf && lips.sprite == learn.mo);
		Until (0.7f);
		Assert.Equal (learn.mim, lips.sprite);
		Until (2.1f);
		Assert.True (eyes.activeSelf && lips.sprite == learn.mo);
		Until (2.3f);
		Assert.False (eyes.activeSelf);
		Until (2.5f);
		Assert.True (eyes.activeSelf);
		Until (4);
		Assert.False (eyes.activeSelf);
		Until (6.5f);
		Assert.True (eyes.activeSelf);
		Until (10.9f);
		Assert.True (eyes.activeSelf);
		Until (11.2f);
		Assert.False (eyes.activeSelf);
	}

	[Fact]
	public void Job31_DecorationsSlideSwimGetPushedAndCameraPans ()
	{
		GameObject cam = MainCamera ();
		cam.transform.position = new Vector3 (0, 0, -20);
		cam.AddComponent<CameraFollow> ().checkcam = true;
		GameObject star = Go ("star", 0, 5), fish = Go ("fish", 5, 0), ball = Go ("ball", -5, -5);
		// star waits (delayTime 0.5 s) at y=5 and has slid to 0 by 1.5 s; the tapped ball has
		// moved up by 0.4 s.
		star.AddComponent<EffectBegin> ().delayTime = 0.5f;
		fish.AddComponent<Fish> ().y = 1;
		ball.AddComponent<BoxCollider2D> ();
		ball.AddComponent<Rigidbody2D> ().gravityScale = 0;
		ball.AddComponent<GoiEff> ();
		Tap (-5, -5);
		Until (0.4f);
		Assert.True (star.transform.localPosition.y == 5 && ball.transform.position.y > -5);
		Until (1.5f);
		Assert.Equal (0, star.transform.localPosition.y);
		// With checkcam, the camera uses aspect 1200/720, pans right to between 6 and 18 by 1.5 s,
		// and is back at (0,0,-20) by 5.4 s.
		Assert.Equal (1200f / 720f, cam.GetComponent<Camera> ().aspect);
		Assert.InRange (cam.transform.position.x, 6, 18);
		Until (5.4f);
		Assert.Equal (new Vector3 (0, 0, -20), cam.transform.position);
		float turn = fish.transform.rotation.eulerAngles.y;
		// Steps up to 300 frames, which is 10 s, until the fish's y rotation changes. The turn
		// must be exactly 180 degrees, with the fish 5 units from x=0.
		for (int i = 0; i < 300 && fish.transform.rotation.eulerAngles.y == turn; i++) {
			Engine.Step (1f / 30);
		}
		Assert.Equal (180, System.Math.Abs (fish.transform.rotation.eulerAngles.y - turn));
		Assert.Equal (5, System.Math.Abs (fish.transform.position.x), 3);
	}

	[Fact]
	public void Job32_SaverFollowsUntilHomeAndGroupResetsWhenHidden ()
	{
		GameObject doll = Go ("doll", 2, 3, tag: "Char"), saver = Go ("saver"), group = Go ("group", 5, 5);
		// The doll's position and scale 2 must be copied to the saver, along with sorting order 5
		// and sorting layer id 3.
		doll.transform.localScale = new Vector3 (2, 2, 1);
		SpriteRenderer render = saver.AddComponent<SpriteRenderer> ();
		ObjectSave save = saver.AddComponent<ObjectSave> ();
		save.checkTag = "Char";
		save.layer = 3;
		save.order = 5;
		GameObject item = Go ("item", 0, 0, group.transform), inner = Go ("inner", 1, 1, item.transform);
		item.AddComponent<BoxCollider2D> ().enabled = false;
		item.AddComponent<Animator> ().SetInteger ("state", 1);
		item.AddComponent<AnimationController> ();
		UseSubGameobject sub = group.AddComponent<UseSubGameobject> ();
		// Hiding the group with the Close button resets each sub: its collider is re-enabled, its
		// children return to local zero and its Animator state goes back to 0.
		sub.checkDisable = true;
		sub.subs = new[] { item };
		Button (-5, ButtonController.State.Close, group);
		Tap (-5, 0);
		Assert.True (!group.activeSelf && item.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal (Vector3.zero, inner.transform.localPosition);
		Assert.Equal (0, item.GetComponent<Animator> ().GetInteger ("state"));
		Assert.True (saver.transform.position == doll.transform.position && saver.transform.localScale.x == 2);
		Assert.True (render.sortingOrder == 5 && render.sortingLayerID == 3);
		// In Man2 the saver follows the new Char doll to (-1,0), and the Home tap there destroys
		// it.
		Engine.Scenes ["Man2"] = () => {
			Go ("doll", -1, 0, tag: "Char");
			Button (5, ButtonController.State.Home);
		};
		Application.LoadLevel ("Man2");
		Engine.Run (0.1f);
		Assert.Equal (new Vector3 (-1, 0, 0), saver.transform.position);
		Tap (5, 0);
		Engine.Run (0.1f);
		Assert.Null (GameObject.Find ("saver"));
	}

	[Fact]
	public void Job33_BoundPaintKeepsItsColourAndDrawMirrorsIt ()
	{
		MainCamera ();
		GameObject pen = Go ("pen"), table = Go ("table"), mirror = Go ("mirror", 5, 0);
		Texture2D white = new Texture2D (100, 100);
		white.SetPixels (Enumerable.Repeat (Color.white, 10000).ToArray ());
		table.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
		SpriteRenderer render = table.AddComponent<SpriteRenderer> ();
		render.sprite = Sprite.Create (white, new Rect (0, 0, 100, 100), new Vector2 (0.5f, 0.5f));
		DrawnFinal drawn = table.AddComponent<DrawnFinal> ();
		// YELLOWBOUND paints red along the stroke with a yellow band beyond it and leaves the rest
		// white. Draw shows the table's texture on the mirror.
		drawn.mode = DrawnFinal.MODE.YELLOWBOUND;
		drawn.myColor = red;
		drawn.thing2Checks = new[] { pen };
		SpriteRenderer copy = mirror.AddComponent<SpriteRenderer> ();
		mirror.AddComponent<Draw> ().render = render;
		Drag (0, 0.3f, 0);
		Texture2D shown = copy.sprite.texture;
		Assert.Equal (red, shown.GetPixel (50, 35));
		Assert.Equal (Color.yellow, shown.GetPixel (50, 62));
		Assert.Equal (Color.white, shown.GetPixel (50, 80));
		// A second drag a quarter unit higher does not change the red already painted at (50,35).
		Drag (0, 0.3f, 0.25f);
		Assert.Equal (red, shown.GetPixel (50, 35));
	}
}
