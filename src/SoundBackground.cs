/*
 * Keeps an audio object alive across scenes and plays or pauses its audio as the Sound preference
 * becomes 0 or 1. checkPlay keeps each call from repeating every frame.
 */
using UnityEngine;

public class SoundBackground : MonoBehaviour {
	public AudioSource source;
	bool checkPlay;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
	void Start()
	{
		if(PlayerPrefs.GetInt("Sound")==0&&source!=null)
            source.Play();
	}
	void Update () {
		if (PlayerPrefs.GetInt ("Sound") == 0&&!checkPlay) {
			if(audio!=null)
			audio.Play ();
			checkPlay=true;
				}
		if (PlayerPrefs.GetInt ("Sound") == 1&&checkPlay) {
			if(audio!=null)
			audio.Pause();
			checkPlay=false;
				}
	}
}
