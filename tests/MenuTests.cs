/*
 * Drives menu and level-map components through scripted taps, key presses and simulated time, then
 * checks scene loads, saved preferences, shown sprites and audio state. The static helpers build
 * tappable objects: a button with a state and level, a switch at a given x, and a map level with
 * its picture child and a car on a waypoint path. Each test builds its scene and often registers
 * builders in Engine.Scenes, so a later load creates fresh objects. It then alternates Tap or
 * SendMessage with Engine.Step or Engine.Run and asserts in between, so the timing values matter.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Builds a tappable button at the origin. The collider gives the tap something to hit,
	/// curentState picks the action ButtonController runs, and level, which defaults to 0, is read
	/// by states such as StartGame and Next.
	/// </summary>
	static ButtonController Button (ButtonController.State state, int level = 0)
	{
		GameObject go = Go ("button");
		go.AddComponent<BoxCollider2D> ();
		ButtonController button = go.AddComponent<ButtonController> ();
		button.curentState = state;
		button.level = level;
		return button;
	}

	/// <summary>
	/// Switches sit on the x axis so tests can address each one by its x. The SpriteRenderer is
	/// where the sound controllers show their on or off sprite, and Shown reads it back.
	/// </summary>
	static GameObject Switch (float x)
	{
		GameObject go = Go ("switch", x, 0);
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<SpriteRenderer> ();
		return go;
	}

	static Sprite Shown (Component c)
	{
		return c.GetComponent<SpriteRenderer> ().sprite;
	}

	// A map level with a picture child, its collider off until SetProperties; and the car.
	static LevelController Level (int level, out GameObject car, out UseImageControl pic)
	{
		GameObject go = Go ("level");
		go.AddComponent<BoxCollider2D> ().enabled = false;
		go.AddComponent<Animator> ();
		GameObject child = Go ("pic", 0, 0, go.transform);
		child.AddComponent<SpriteRenderer> ();
		pic = child.AddComponent<UseImageControl> ();
		// The two sprites: after SetProperties the tests expect index 0 on the unlocked level and
		// index 1 on the locked one.
		pic.sprite = new Sprite[] { Art (), Art () };
		// The car starts at (-5,0), away from the first waypoint at (-3,0), so a car still at
		// (-5,0) shows it never moved.
		car = Go ("car", -5, 0, tag: "Xe");
		XeMove move = car.AddComponent<XeMove> ();
		move.points = new GameObject[] { Go ("p0", -3, 0), Go ("p1", -3, 3), Go ("p2", 3, 3) };
		move.cua = new int[] { 1 };
		LevelController controller = go.AddComponent<LevelController> ();
		controller.level = level;
		controller.moc = 1;
		return controller;
	}

	[Fact]
	public void Job03_StartPlaysClipThenChoseLevelHomeLoadsHome ()
	{
		ButtonController start = Button (ButtonController.State.StartGame, 2);
		start.source = Sound (start.gameObject, 0.5f);
		// When ChoseLevel loads, its builder puts a Home button at the origin, so the second tap
		// hits that new button and not the start button.
		Engine.Scenes ["ChoseLevel"] = () => Button (ButtonController.State.Home);
		Tap (0, 0);
		// The load is not immediate. Only after Engine.Run (0.55f) does ChoseLevel appear, with
		// IndexChar taken from the button's level 2.
		Assert.True (start.source.isPlaying);
		Engine.Run (0.55f);
		Assert.Equal ("ChoseLevel", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("IndexChar"));
		Tap (0, 0);
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void Job04_SwitchesFlipPrefSpriteAndVolume ()
	{
		Sprite on = Art (), off = Art ();
		SoundController sound0 = Switch (0).AddComponent<SoundController> ();
		sound0.off = off;
		SoundController1 sound = Switch (2).AddComponent<SoundController1> ();
		sound.on = on;
		sound.off = off;
		SoundController1 music = Switch (4).AddComponent<SoundController1> ();
		music.off = off;
		music.music = true;
		// The tap at x=2 hits only the SoundController1 switch. Two taps set the global volume to
		// 0 with the off sprite, then back to 1 with the on sprite.
		Tap (2, 0);
		Assert.True (AudioListener.volume == 0 && Shown (sound) == off);
		Tap (2, 0);
		Assert.True (AudioListener.volume == 1 && Shown (sound) == on);
		// Both SoundController and the music-flagged SoundController1 record their switched-off
		// state as 1, under Sound and Music respectively, and show off.
		Tap (0, 0);
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Assert.Same (off, Shown (sound0));
		Tap (4, 0);
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));
		Assert.Same (off, Shown (music));
	}

	[Fact]
	public void Job05_SoundsPlayWhileSwitchedOn ()
	{
		GameObject go = Go ("ui");
		go.AddComponent<BoxCollider2D> ();
		AudioSource ui = Sound (go);
		go.AddComponent<PlaySoundUI> ().source = ui;
		PlaySoundController later = Go ("later").AddComponent<PlaySoundController> ();
		later.source = Sound (later.gameObject);
		later.isNowPlay = true;
		later.time = 1;
		PlayMusicController music = Go ("music").AddComponent<PlayMusicController> ();
		music.source = Sound (music.gameObject);
		music.playOnActive = true;
		GameObject bg = Go ("bg");
		bg.AddComponent<SoundBackground> ().source = Sound (bg);
		bg.audio.loop = true;
		Switch (3).AddComponent<SoundController> ();
		GameObject list = Go ("list", tag: "RandomSound");
		list.AddComponent<AudioSource> ();
		list.AddComponent<SoundList> ().clips = new AudioClip[] { ui.clip };
		// After one 0.1 s step, music (with playOnActive) and the looping background are playing,
		// while later, set to time 1, is still silent until the next second has run.
		Engine.Step (0.1f);
		Assert.True (music.source.isPlaying && bg.audio.isPlaying && !later.source.isPlaying);
		Engine.Run (1);
		Assert.True (later.source.isPlaying);
		// The Stop and Play messages switch the same source off and on.
		later.SendMessage ("Stop");
		Assert.False (later.source.isPlaying);
		later.SendMessage ("Play");
		Assert.True (later.source.isPlaying);
		Tap (0, 0);
		Assert.True (ui.isPlaying);
		GameObject dress = Go ("dress");
		dress.AddComponent<UseImageControl> ();
		// The EndTrigger message is repeated, up to 99 times, until the list's source plays. With
		// a single clip in the list, the chosen clip must be ui.clip.
		for (int i = 0; i < 99 && !list.audio.isPlaying; i++) {
			dress.SendMessage ("EndTrigger");
		}
		Assert.Same (ui.clip, list.audio.clip);
		// The switch at x=3 silences the background. Tapping it again and loading Home must resume
		// the background, and the bg object must survive that load.
		Tap (3, 0);
		Assert.False (bg.audio.isPlaying);
		Tap (3, 0);
		Application.LoadLevel ("Home");
		Engine.Step (0.1f);
		Assert.True (bg.audio.isPlaying && GameObject.Find ("bg") != null);
	}

	[Fact]
	public void Job06_EscapeOpensPausingDialogYesQuitsNoCloses ()
	{
		GameObject dialog = Go ("dialog");
		dialog.SetActive (false);
		dialog.AddComponent<StartDialog> ();
		GameObject panel = Go ("panel", 0, 0, dialog.transform);
		// Two answer buttons go in the hidden dialog's panel: i=0 is yes at x=0, and i=1 is no at
		// x=2.
		for (int i = 0; i < 2; i++) {
			GameObject go = Go ("yesno", i * 2, 0, panel.transform);
			go.AddComponent<BoxCollider2D> ();
			go.AddComponent<YesNoController> ().yes = i == 0;
		}
		// CameraFollow holds the dialog as its action, so Escape opens it and also sets timeScale
		// to 0 and pauses audio.
		MainCamera ().AddComponent<CameraFollow> ().action = dialog;
		Engine.PressKey (KeyCode.Escape);
		Engine.Run (0.1f);
		Assert.True (dialog.activeSelf && Time.timeScale == 0 && AudioListener.pause);
		// Yes only raises the quit request and leaves the dialog open. The next tap, on no, closes
		// it and restores timeScale 1 and audio.
		Tap (0, 0);
		Assert.True (Engine.QuitAsked);
		Tap (2, 0);
		Assert.True (!dialog.activeSelf && Time.timeScale == 1 && !AudioListener.pause);
		// Escape twice, with a step between, leaves the dialog closed: the second press undoes the
		// first.
		Engine.PressKey (KeyCode.Escape);
		Engine.Step (0.1f);
		Engine.PressKey (KeyCode.Escape);
		Engine.Step (0.1f);
		Assert.False (dialog.activeSelf);
	}

	[Fact]
	public void Job07_MoreGameAsksTheAdService ()
	{
		// Console output is captured so the ad service's log line can be checked. The previous
		// writer is put back before the assertion.
		System.IO.TextWriter was = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter ();
		System.Console.SetOut (log);
		Button (ButtonController.State.MoreGame);
		Tap (0, 0);
		System.Console.SetOut (was);
		Assert.Contains ("more games page asked", log.ToString ());
	}

	[Fact]
	public void Job08_CrossPromotionShowsPictureAndOpensMarket ()
	{
		GameObject ads = Go ("LoadAdsApp");
		ads.AddComponent<TestConnect> ().Connected = true;
		LoadXmlImage list = ads.AddComponent<LoadXmlImage> ();
		list.mySprite = Art ();
		list.GooglePlayId = "com.g";
		XmlImage[] images = new XmlImage[2];
		for (int i = 0; i < 2; i++) {
			images [i] = Go ("xml" + i).AddComponent<XmlImage> ();
			images [i].myXmlImage = images [i].gameObject.AddComponent<SpriteRenderer> ();
			// Only the image flagged isFirst is expected to receive mySprite after the first step;
			// the other is deactivated.
			images [i].isFirst = i == 0;
		}
		Engine.Step (0.1f);
		Assert.Same (list.mySprite, images [0].myXmlImage.sprite);
		Assert.False (images [1].gameObject.activeSelf);
		// gotoLink opens the market page built from GooglePlayId and removes the first image's
		// object.
		images [0].SendMessage ("gotoLink");
		Engine.Step (0.1f);
		Assert.Equal ("market://details?id=com.g", Engine.OpenedUrls [0]);
		Assert.Null (GameObject.Find ("xml0"));
	}

	[Fact]
	public void Job11_OpenLevelJumpsAndTapDrivesCarToLoading ()
	{
		GameObject car;
		UseImageControl pic;
		LevelController level = Level (1, out car, out pic);
		Engine.Step (0.1f);
		// SetProperties is sent after the first step. For level 1 it shows sprite 0, and after 1.1
		// s the Animator's state is 1.
		level.SendMessage ("SetProperties");
		Assert.Same (pic.sprite [0], Shown (pic));
		Engine.Run (1.1f);
		Assert.Equal (1, level.GetComponent<Animator> ().GetInteger ("state"));
		// Tapping the open level saves Scene 1 and starts the car. By 1.4 s it has turned to 180
		// degrees about y with no scene loaded yet, and Loading follows by 2.7 s.
		Tap (0, 0);
		Assert.Equal (1, PlayerPrefs.GetInt ("Scene"));
		Engine.Run (1.4f);
		Assert.Equal (180f, car.transform.rotation.eulerAngles.y, 1);
		Assert.Equal ("", Application.loadedLevelName);
		Engine.Run (1.3f);
		Assert.Equal ("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void Job12_LoadingCountsAdNextSceneAndDemoOpensMan1 ()
	{
		// A banner shown beforehand is hidden when Loading starts and shown again once the next
		// scene loads. Scene 3 selects Man3 as that scene.
		MyAdsManager.ShowBanner ();
		PlayerPrefs.SetInt ("Scene", 3);
		Engine.Scenes ["Loading"] = () => Go ("loading").AddComponent<Loading> ();
		Engine.Scenes ["Man3"] = () => Go ("demo").AddComponent<Demo> ();
		Application.LoadLevel ("Loading");
		Engine.Run (0.1f);
		Assert.False (MyAdsManager.BannerShown);
		GameObject.Find ("loading").SendMessage ("ShowAd");
		Assert.Equal (1, MyAdsManager.GetNumAdsShow ());
		GameObject.Find ("loading").SendMessage ("NextScene");
		Engine.Step (0.1f);
		Assert.Equal ("Man3", Application.loadedLevelName);
		Assert.True (MyAdsManager.BannerShown);
		// Demo keeps Man3 through 2.9 s after the load step and moves to Man1 by 3.2 s.
		Engine.Run (2.8f);
		Assert.Equal ("Man3", Application.loadedLevelName);
		Engine.Run (0.3f);
		Assert.Equal ("Man1", Application.loadedLevelName);
	}

	[Fact]
	public void Job13_NextUnlocksLevelAndEndAniGoesBackToScene1 ()
	{
		int loads = 0;
		// loads counts each load of Loading. The builder adds an ImageControl named end so the
		// EndAni message has a target.
		Engine.Scenes ["Loading"] = () => { loads++; Go ("end").AddComponent<ImageControl> (); };
		ButtonController next = Button (ButtonController.State.Next, 2);
		next.source = Sound (next.gameObject, 0.5f);
		Tap (0, 0);
		// The Next tap plays the clip but defers the load. After 0.55 s, Level and Scene both hold
		// level + 1, which is 3, and Loading has loaded once.
		Assert.True (next.source.isPlaying && loads == 0);
		Engine.Run (0.55f);
		Assert.True (PlayerPrefs.GetInt ("Level") == 3 && PlayerPrefs.GetInt ("Scene") == 3 && loads == 1);
		// EndAni resets Scene to 1 and loads Loading a second time.
		GameObject.Find ("end").SendMessage ("EndAni");
		Engine.Step (0.1f);
		Assert.True (PlayerPrefs.GetInt ("Scene") == 1 && loads == 2);
	}

	[Fact]
	public void Job11_LockedLevelRefusesTheTap ()
	{
		GameObject car;
		UseImageControl pic;
		LevelController level = Level (2, out car, out pic);
		Engine.Step (0.1f);
		level.SendMessage ("SetProperties");
		// Level 2 shows the second sprite and ignores the tap: Scene stays at its default 0 and
		// the car stays at (-5,0).
		Assert.Same (pic.sprite [1], Shown (pic));
		Tap (0, 0);
		Engine.Run (1);
		Assert.Equal (0, PlayerPrefs.GetInt ("Scene"));
		Assert.Equal (new Vector3 (-5, 0, 0), car.transform.position);
	}

	[Fact]
	public void Job05_SwitchedOffSoundDoesNotPlay ()
	{
		// Sound set to 1 means switched off, as Job04 shows. Neither a press on PlaySoundUI, nor
		// playOnActive, nor isNowPlay, nor a Play message may start the source.
		PlayerPrefs.SetInt ("Sound", 1);
		GameObject go = Go ("ui");
		go.AddComponent<BoxCollider2D> ();
		AudioSource source = Sound (go);
		go.AddComponent<PlaySoundUI> ().source = source;
		PlaySoundController sound = go.AddComponent<PlaySoundController> ();
		sound.source = source;
		sound.playOnActive = sound.isNowPlay = true;
		Engine.Press (Vector3.zero);
		Engine.Step (0.1f);
		go.SendMessage ("Play");
		Assert.False (source.isPlaying);
	}

	[Fact]
	public void Job13_FourthInterstitialSkipsLoading ()
	{
		// Each load of Loading rebuilds both the Loading object and a level-4 Next button at the
		// origin.
		Engine.Scenes ["Loading"] = () => {
			Go ("loading").AddComponent<Loading> ();
			Button (ButtonController.State.Next, 4);
		};
		Application.LoadLevel ("Loading");
		Engine.Step (0.1f);
		// The first three ShowAd-and-tap rounds come back to Loading. The fourth goes straight to
		// Man5, which is level 4 plus one.
		for (int i = 0; i < 4; i++) {
			Assert.Equal ("Loading", Application.loadedLevelName);
			GameObject.Find ("loading").SendMessage ("ShowAd");
			Tap (0, 0);
		}
		Assert.Equal ("Man5", Application.loadedLevelName);
	}
}
