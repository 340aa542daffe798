/*
 * Sound toggle button. The sprite shows on for a preference of 0 and off otherwise, and a click
 * flips the stored value between 0 and 1.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public Sprite on,off;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			GetComponent<SpriteRenderer>().sprite=on;
				}
		else{
			GetComponent<SpriteRenderer>().sprite=off;
				}
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUpAsButton()
	{
		// Only a stored 1 turns sound back on.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			GetComponent<SpriteRenderer>().sprite=on;
			PlayerPrefs.SetInt ("Sound", 0);
				}
		else{
			GetComponent<SpriteRenderer>().sprite=off;
			PlayerPrefs.SetInt ("Sound", 1);
		}
	}
}
