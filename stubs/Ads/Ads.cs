// Stand-in for the ad and cross-promotion service the game calls: no ad is displayed and no network is
// asked; the banner state, the interstitial count and the list's results are kept here for the game to read.
using UnityEngine;

public static class MyAdsManager
{
	public static bool BannerShown { get; private set; }
	static int interstitials;

	public static void ShowBanner () { BannerShown = true; Debug.Log ("Ads: banner shown"); }
	public static void HideBanner () { BannerShown = false; Debug.Log ("Ads: banner hidden"); }
	public static void ShowInterStitial () { interstitials++; Debug.Log ("Ads: interstitial " + interstitials + " shown"); }
	public static int GetNumAdsShow () { return interstitials; }
	public static void ShowMoreGame () { Debug.Log ("Ads: more games page asked for"); }

	internal static void Reset ()
	{
		BannerShown = false;
		interstitials = 0;
	}
}

// The stand-in network's state is the Connected flag, set where the scene is built.
public class TestConnect : MonoBehaviour
{
	public bool Connected;
	public bool InternetConnect () { return Connected; }
}

public class FullScreen : MonoBehaviour
{
	public bool EnableBanner = true;
}

// What the cross-promotion list gave, set where the scene is built.
public class LoadXmlImage : MonoBehaviour
{
	public Sprite mySprite, mySpriteEnd;
	public string GooglePlayId, GooglePlayIdEnd;
}
