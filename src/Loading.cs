using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		MyAdsManager.HideBanner (); 
	
	}
	void Start()
	{

	}
	// Update is called once per frame
	void Update () {
	}
	void ShowAd()
	{
		print (MyAdsManager.GetNumAdsShow ());
		MyAdsManager.ShowInterStitial ();
	}
	void NextScene()
	{
		Application.LoadLevel ("Man" + PlayerPrefs.GetInt ("Scene", 1));
	}

	void OnDestroy()
	{
		MyAdsManager.ShowBanner ();
	}
}
