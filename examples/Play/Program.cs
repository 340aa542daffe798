// The host's part for a first run of the game, as Unity would play it: scene builders that hold objects and
// field values as the scene files do, then a player's taps and the passing of time. Prints each scene as it
// opens and what each step changed; exits 1 when the run misses a step.
using System;
using UnityEngine;

// Builders run only when their scene loads; the terms panel is built inactive, and its children
// take positions relative to it, so the ok box sits at (0, -1), where the tap later lands.
Scene ("Intro", () => {
	GameObject terms = Go ("terms");
	terms.SetActive (false);
	Box<TermsOfUse> (Go ("ok", 0, -1, terms.transform)).ok = true;
	Box<TermsOfUse> (Go ("read terms", 2, -1, terms.transform)).url = "https://example.com/terms";
	GameObject run = Go ("intro");
	// Sound gives the intro a 3-second clip: 300 samples at 100 per second.
	Sound (run, 3);
	run.AddComponent<CheckRun> ().intro = terms;
	run.AddComponent<intro> ();
});
Scene ("Home", () => {
	ButtonController start = Box<ButtonController> (Go ("Start"));
	start.curentState = ButtonController.State.StartGame;
	start.source = Sound (start.gameObject, 0.5f);
});
Scene ("ChoseLevel", () => {
	// Levels 1 and 2 sit at x = i * 4 - 6, that is -2 and 2, with y = 1; the tap on level 1 below
	// aims at (-2, 1).
	for (int i = 1; i <= 2; i++) {
		GameObject level = Go ("level" + i, i * 4 - 6, 1);
		level.AddComponent<Animator> ();
		LevelController c = Box<LevelController> (level);
		c.level = i;
		c.moc = i * 2 - 1;
		// Each level gets a sign child and a number child, and each shows its first picture, the
		// open one, until SetProperties runs.
		Part ("sign" + i, level.transform, "open", "locked");
		Part ("number" + i, level.transform, i + " open", i + " locked");
	}
	// The four points are scene objects, so the checks below can measure the car against point0
	// and point1.
	XeMove car = Go ("car", -4, -2, tag: "Xe").AddComponent<XeMove> ();
	car.points = new GameObject[] { Go ("point0", -2, -2), Go ("point1", -2, 0), Go ("point2", 2, -2), Go ("point3", 2, 0) };
	car.cua = new int[] { 1 };
});
Scene ("Loading", () => Go ("loading").AddComponent<Loading> ());
Scene ("Man1", () => {
	// The MainCamera tag is what Camera.main looks for.
	Go ("Main Camera", tag: "MainCamera").AddComponent<Camera> ().gameObject.AddComponent<FullScreen> ();
	Go ("LoadAdsApp").AddComponent<TestConnect> ().Connected = true;
	GameObject random = Go ("RandomSound", tag: "RandomSound");
	Sound (random, 1);
	// A 100-sample clip at 100 samples per second lasts 1 second.
	random.AddComponent<SoundList> ().clips = new AudioClip[] { AudioClip.Create ("wow", 100, 1, 100, false) };
	// The dress has no parent, so it sits at the origin and shows dress 0 first.
	UseImageControl dress = Part ("dress", null, "dress 0", "dress 1", "dress 2");
	dress.RandomSource = random;
	ButtonChangeImage change = Box<ButtonChangeImage> (Go ("dress button", -3, -2));
	change.mess = "ChangeImage";
	change.maxIndex = 3;
	change.obChange = dress.gameObject;
	ButtonController next = Box<ButtonController> (Go ("Next", 3, -2));
	next.curentState = ButtonController.State.Next;
	next.level = 1;
	next.source = Sound (next.gameObject, 0.5f);
});

// LoadLevel only records the level; the first of the three frames in Run (0.1f) builds Intro at
// its end, and the next two wake and start its behaviours.
Application.LoadLevel ("Intro");
Engine.Run (0.1f);
Check ("the terms show, the intro waits", Find ("terms") != null && Find ("intro") == null);
Tap ("ok", 0, -1);
// Run (2) steps 60 frames of 1/30 s.
Engine.Run (2);
Check ("acceptance stored, terms gone, the intro plays its sound", PlayerPrefs.GetInt ("CheckTermsOfUse") == 1
	&& Find ("terms") == null && Find ("intro").GetComponent<AudioSource> ().isPlaying);
Engine.Run (3.1f);
Check ("the intro is over", Application.loadedLevelName == "Home");
Tap ("Start", 0, 0);
Engine.Run (1);
Check ("IndexChar = 0 stored", Application.loadedLevelName == "ChoseLevel" && PlayerPrefs.GetInt ("IndexChar", -1) == 0);
Find ("level1").SendMessage ("SetProperties");
Find ("level2").SendMessage ("SetProperties");
// Picture reads the name of the sprite that each part's SpriteRenderer shows.
Check ("the map shows level 1 " + Picture ("sign1") + " and level 2 " + Picture ("sign2"),
	Picture ("number1") == "1 open" && Find ("level1").collider2D.enabled
	&& Picture ("number2") == "2 locked" && !Find ("level2").collider2D.enabled);
Tap ("level 1", -2, 1);
// Each pass steps 38 frames, ceil(1.25 × 30 − 0.001), and expects the car within 0.2 units of
// point0, then of point1.
for (int i = 0; i < 2; i++) {
	Engine.Run (1.25f);
	Transform car = Find ("car").transform;
	Check ("the car drives on, at " + car.position + ", turned " + car.rotation.eulerAngles.y,
		(car.position - Find ("point" + i).transform.position).magnitude < 0.2f);
}
Engine.Run (0.2f);
Check ("Scene = 1 stored", Application.loadedLevelName == "Loading" && PlayerPrefs.GetInt ("Scene") == 1);
Find ("loading").SendMessage ("ShowAd");
Find ("loading").SendMessage ("NextScene");
Engine.Run (0.1f);
// No reset runs in this program, so the interstitial count starts at 0 and the one ShowAd must
// bring it to 1.
Check ("one interstitial shown, the banner back", MyAdsManager.GetNumAdsShow () == 1 && MyAdsManager.BannerShown
	&& Application.loadedLevelName == "Man1");
// The two taps must step the dress from dress 0 to dress 1, then to dress 2.
for (int i = 1; i <= 2; i++) {
	Tap ("dress button", -3, -2);
	Check ("the dress shows " + Picture ("dress"), Picture ("dress") == "dress " + i);
	Engine.Run (0.6f);
}
Tap ("Next", 3, -2);
Engine.Run (0.6f);
Check ("Level = 2, Scene = 2: Man2 comes next through Loading", PlayerPrefs.GetInt ("Level") == 2
	&& PlayerPrefs.GetInt ("Scene") == 2 && Application.loadedLevelName == "Loading");
// Reaching this line means every Check passed, because any failure has already exited with 1.
return 0;

static GameObject Find (string name) { return GameObject.Find (name); }

static string Picture (string name) { return Find (name).GetComponent<SpriteRenderer> ().sprite.name; }

// The parent is set before localPosition, so x and y are relative to the parent when there is one.
static GameObject Go (string name, float x = 0, float y = 0, Transform parent = null, string tag = null)
{
	GameObject go = new GameObject (name);
	go.transform.parent = parent;
	go.transform.localPosition = new Vector3 (x, y, 0);
	if (tag != null) {
		go.tag = tag;
	}
	return go;
}

// The BoxCollider2D is what Engine's pointer hit test finds, so an object made by Box can be
// tapped.
static T Box<T> (GameObject go) where T : Component, new()
{
	go.AddComponent<BoxCollider2D> ();
	return go.AddComponent<T> ();
}

// At 100 samples per second the clip lasts the given seconds: 0.5 gives 50 samples and so 0.5 s;
// the int cast drops any fraction of a hundredth.
static AudioSource Sound (GameObject go, float seconds)
{
	AudioSource source = go.AddComponent<AudioSource> ();
	source.clip = AudioClip.Create (go.name, (int)(seconds * 100), 1, 100, false);
	return source;
}

// A part with blank placeholder pictures, showing the first.
static UseImageControl Part (string name, Transform parent, params string[] pictures)
{
	GameObject go = Go (name, 0, 0, parent);
	UseImageControl part = go.AddComponent<UseImageControl> ();
	// Each name becomes a 1×1 sprite on a fresh texture; pictures must hold at least one name, or
	// taking the first sprite throws.
	part.sprite = Array.ConvertAll (pictures, p => {
		Sprite s = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f));
		s.name = p;
		return s;
	});
	go.AddComponent<SpriteRenderer> ().sprite = part.sprite [0];
	return part;
}

static void Scene (string name, Action build)
{
	// Storing a closure means the printout and the build happen on every load of the scene, not at
	// registration.
	Engine.Scenes [name] = () => {
		Console.WriteLine ("== " + name + " opens");
		build ();
	};
}

// The press and the release each need a frame of their own: the first step sends OnMouseDown, and
// the second sends OnMouseUp and, when the pointer is still over the same object,
// OnMouseUpAsButton.
static void Tap (string what, float x, float y)
{
	Console.WriteLine ("> tap " + what);
	Engine.Press (new Vector3 (x, y, 0));
	Engine.Step (1f / 30);
	Engine.Release ();
	Engine.Step (1f / 30);
}

// The first failed check ends the process with exit code 1, so no later step runs.
static void Check (string what, bool reached)
{
	Console.WriteLine ((reached ? "  " : "FAILED: ") + what);
	if (!reached) {
		Environment.Exit (1);
	}
}
