/*
 * A tappable button. When ok is set it loads the Intro scene; otherwise it opens the configured
 * url.
 */
using UnityEngine;

public class TermsOfUse : MonoBehaviour {
    public bool ok;
    public GameObject exitDialog;
    public string url;
	void Start () {
	
	}
	
	void Update () {
	
	}
    void OnMouseUpAsButton() {
        if (ok) {
            Application.LoadLevel("Intro");
        } else {
            Application.OpenURL(url);
        }
        
    }
}
