/*
 * Shows the intro object until terms of use are accepted. Once CheckTermsOfUse is nonzero, intro
 * is hidden and this object stays active.
 */
using UnityEngine;
using Holoville.HOTween;

public class CheckRun : MonoBehaviour {
    public GameObject intro;
    void Start() {
        if (PlayerPrefs.GetInt("CheckTermsOfUse", 0) != 0) {
            intro.SetActive(false);
        } else {
            gameObject.SetActive(false);
            intro.SetActive(true);
        }
    }
    void Update() {

    }
}
