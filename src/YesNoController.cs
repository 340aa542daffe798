/*
 * A dialog button that enlarges on hover. Tapping the yes variant quits the application, tapping
 * the other hides its grandparent object, and either way the scale returns to 1.
 */
using UnityEngine;

public class YesNoController : MonoBehaviour {
    public bool yes;

    void Start() {
	
    }

    void Update() {
	
    }
    void OnMouseEnter() {
        transform.localScale = new Vector3(1.2f, 1.2f, 1);
    }
    void OnMouseExit() {
        transform.localScale = new Vector3(1, 1, 1);
    }
    void OnMouseUpAsButton() {
        if (yes) {
            Yes();
        } else {
            No();
        }
        transform.localScale = new Vector3(1, 1, 1);
    }
    void Yes() {
        Application.Quit();
    }
    void No() {
        transform.parent.parent.gameObject.SetActive(false);
    }
}
