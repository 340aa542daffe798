/*
 * A tappable button. When ok is set it records the acceptance (CheckTermsOfUse = 1) and loads the
 * Intro scene; otherwise it opens the configured url.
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
            PlayerPrefs.SetInt("CheckTermsOfUse", 1);
            Application.LoadLevel("Intro");
        } else {
            Application.OpenURL(url);
        }
        
    }
}
