/*
 * Toggle for sound or for music, chosen by music, that keeps its sprite in step with the Sound or
 * Music preference, where 0 means on. For sound it also sets the global AudioListener volume to 1
 * or 0, muting all audio. For music it only writes the flag that PlayMusicController reads.
 */
using UnityEngine;

public class SoundController1 : MonoBehaviour {
	public Sprite on,off;
	public bool music;
	// Use this for initialization
	void Start () {
		if (!music) {
			if (PlayerPrefs.GetInt ("Sound") == 0) {
				GetComponent<SpriteRenderer>().sprite=on;
						AudioListener.volume=1;
						}
			else{
				GetComponent<SpriteRenderer>().sprite=off;
						AudioListener.volume=0;
						}
				}
		else
		{
			if (PlayerPrefs.GetInt ("Music") == 0) {
				GetComponent<SpriteRenderer>().sprite=on;
			}
			else{
				GetComponent<SpriteRenderer>().sprite=off;
			}
		}
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUpAsButton()
	{
		if (!music) {
			// Only a stored 1 turns the setting back on; any other value, including an unset 0,
			// switches it off and stores 1.
			if (PlayerPrefs.GetInt ("Sound") == 1) {
				GetComponent<SpriteRenderer>().sprite=on;
				PlayerPrefs.SetInt ("Sound", 0);
				AudioListener.volume=1;
			}
			else{
				GetComponent<SpriteRenderer>().sprite=off;
				PlayerPrefs.SetInt ("Sound", 1);
				AudioListener.volume=0;
			}

				}
		else
		{
			if (PlayerPrefs.GetInt ("Music") == 1) {
				GetComponent<SpriteRenderer>().sprite=on;
				PlayerPrefs.SetInt ("Music", 0);
			}
			else{
				GetComponent<SpriteRenderer>().sprite=off;
				PlayerPrefs.SetInt ("Music", 1);
			}

		}
	}
}
