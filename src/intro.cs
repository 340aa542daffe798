/*
 * Plays this object's audio 1.5 seconds after start and loads the Home scene after 5 seconds.
 */
using UnityEngine;

public class intro : MonoBehaviour {
    void Start() {
        AudioSource source = GetComponent<AudioSource>();
        source.PlayDelayed(1.5f);
         Invoke("NextScene", 5f);
    }

    void NextScene() {
        Application.LoadLevel("Home");
    }


   

	// Update is called once per frame
	void Update () {
	
	}
}
