using UnityEngine;

public class PlaySoundUI : MonoBehaviour {
	public AudioSource source;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0)
				source.Play ();
	}
}
