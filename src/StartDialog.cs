/*
 * Pauses the game while this dialog is open. The first Update sets time scale to 0 and pauses
 * audio. Disabling the dialog restores both and clears the static flag, which is shared by every
 * instance.
 */
using UnityEngine;
using Holoville.HOTween;
public class StartDialog : MonoBehaviour {
    public GameObject sub;
    static bool check;
    public GameObject yes;
    public GameObject no;
    public bool checkbanner;

    void Start() {
    }

    void Update() {
        if (!check) {
            check = true;
            Move();
        }
    }
    void OnDisable() {
        check = false;
        Time.timeScale = 1;
      
        AudioListener.pause = false;

    }
    void Move() {
        Time.timeScale = 0;
        AudioListener.pause = true;
    }
    void EnableBox() {
    }
}
