/*
 * Checks the start-up flow under simulated time. The terms dialog must be accepted once before the
 * intro runs, the intro plays a timed clip and then moves to Home, and a character choice sends
 * the other characters away while the chosen one survives a scene load. Each test builds its
 * objects directly or through an Engine.Scenes builder, taps by position and asserts between runs.
 */
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void Job01_TermsAcceptedOnceThenIntroRuns ()
	{
		// The builder nests ok at x=0 and policy at x=2 under a hidden terms object. CheckRun must
		// show terms and keep intro away until ok is tapped.
		Engine.Scenes ["Intro"] = () => {
			GameObject terms = Go ("terms");
			terms.SetActive (false);
			GameObject ok = Go ("ok", 0, 0, terms.transform);
			ok.AddComponent<BoxCollider2D> ();
			ok.AddComponent<TermsOfUse> ().ok = true;
			GameObject policy = Go ("policy", 2, 0, terms.transform);
			policy.AddComponent<BoxCollider2D> ();
			policy.AddComponent<TermsOfUse> ().url = "http://terms";
			GameObject run = Go ("intro");
			Sound (run, 3);
			run.AddComponent<CheckRun> ().intro = terms;
			run.AddComponent<intro> ();
		};
		Application.LoadLevel ("Intro");
		Engine.Run (0.1f);
		Assert.NotNull (GameObject.Find ("terms"));
		Assert.Null (GameObject.Find ("intro"));
		Tap (2, 0);
		Assert.Equal ("http://terms", Engine.OpenedUrls [0]);
		// Accepting stores CheckTermsOfUse as 1, removes terms and lets intro appear, and intro
		// loads Home by 5.1 s.
		Tap (0, 0);
		Engine.Run (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("CheckTermsOfUse"));
		Assert.Null (GameObject.Find ("terms"));
		Assert.NotNull (GameObject.Find ("intro"));
		Engine.Run (5.1f);
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void Job10_TapChoosesCharacterOthersLeaveChosenKept ()
	{
		GameObject dialog = Go ("dialog", tag: "UiDialog");
		for (int i = 0; i < 3; i++) {
			// Pages 0 and 1 start active and page 2 hidden; the choice must activate page 2.
			Go ("page" + i, 0, 0, dialog.transform).SetActive (i != 2);
		}
		GameObject open = Go ("open");
		open.SetActive (false);
		UseObject[] items = new UseObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject go = Go ("char" + i, i * 2, 0);
			go.AddComponent<BoxCollider2D> ();
			go.AddComponent<Animator> ();
			items [i] = go.AddComponent<UseObject> ();
			items [i].endPos = new Vector3 (-10, i, 0);
		}
		items [0].chosePos = new Vector3 (5, 1, 0);
		items [0].obOpen = open;
		// obClose has a null slot between the other two characters, so the tap path must cope with
		// a missing entry.
		items [0].obClose = new GameObject[] { items [1].gameObject, null, items [2].gameObject };
		Engine.Step (0.1f);
		// After the tap, the others slide toward endPos x=-10 and are below 0 by 0.5 s. By 1.1 s
		// the chosen one is at chosePos, open is shown, the others are destroyed, and the dialog's
		// third page is active.
		Tap (0, 0);
		Engine.Run (0.5f);
		Assert.True (items [1].transform.position.x < 0);
		Engine.Run (0.6f);
		Assert.Equal (new Vector3 (5, 1, 0), items [0].transform.position);
		Assert.True (open.activeSelf);
		Assert.True (items [1] == null && items [2] == null);
		Assert.True (dialog.transform.GetChild (2).gameObject.activeSelf);
		// Loading Man1 keeps char0 but not open.
		Application.LoadLevel ("Man1");
		Engine.Step (0.1f);
		Assert.NotNull (GameObject.Find ("char0"));
		Assert.Null (GameObject.Find ("open"));
	}

	[Fact]
	public void Job02_IntroPlaysAt1_5sAndLoadsHomeAt5s ()
	{
		GameObject go = Go ("intro");
		AudioSource source = Sound (go, 3);
		go.AddComponent<intro> ();
		// The clip starts between 1.4 and 1.6 s, and Home loads between 4.9 and 5.1 s.
		Engine.Run (1.4f);
		Assert.False (source.isPlaying);
		Engine.Run (0.2f);
		Assert.True (source.isPlaying);
		Engine.Run (3.3f);
		Assert.Equal ("", Application.loadedLevelName);
		Engine.Run (0.2f);
		Assert.Equal ("Home", Application.loadedLevelName);
	}
}
