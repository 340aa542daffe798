/*
 * Swaps the sprite on a 0.6-second cycle, showing mo from 0.3 seconds and mim at 0.6, until the
 * audio clip's length has elapsed, and then ends on mo.
 */
using UnityEngine;

public class Learn : MonoBehaviour {
	public Sprite mim;
	public Sprite mo;
	public AudioSource source;
	float time;
	float sec;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (time < source.clip.length) {
			time += Time.deltaTime;
			sec += Time.deltaTime;
			if (sec >= .6f) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = mim;
				sec = 0;
			}
			else if (sec >= .3f) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = mo;
			}
			if (time >= source.clip.length) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = mo;
			}
		}
	}

}
