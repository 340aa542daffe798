/*
 * Plays source only while the Sound preference is 0. It plays either once per clip length while
 * playOnActive is set, or once after time seconds when isNowPlay is set.
 */
using UnityEngine;

public class PlaySoundController : MonoBehaviour {
	public AudioSource source;
	public bool isNowPlay;
	public bool playOnActive;
	bool play;
	public float time;
	float sec;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (playOnActive) {
			if (!play) {
				if(PlayerPrefs.GetInt ("Sound")==0&&source!=null)
				source.Play ();
				play=true;
			}
			if(play)
			{
				sec+=Time.deltaTime;
				if(sec>=source.clip.length)
				{
					sec=0;
					play=false;
				}
			}
		}
		// This delay shares sec with the playOnActive timer, so with both flags set it counts from
		// that timer's value.
		if (isNowPlay) {
			sec+=Time.deltaTime;
			if(sec>=time)
			{
				if(PlayerPrefs.GetInt ("Sound")==0)
				source.Play ();
				isNowPlay=false;
			}
				}

	}
	public void Play()
	{
		if(PlayerPrefs.GetInt ("Sound")==0)
		source.Play();
}
	public void Stop()
	{
		if(PlayerPrefs.GetInt ("Sound")==0)
		source.Stop ();
	}
}
