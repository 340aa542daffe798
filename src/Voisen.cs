/*
 * Makes an item draggable. Pressing it makes the item follow the pointer each frame, hides the
 * hint object, and shows the target hint and the first child. Releasing snaps the item back to the
 * saved position and hides them again. During a drag, the first child's collider is on only in a
 * repeating window from 0.3 to 0.6 seconds. Tween helpers glide the item back to the saved
 * position; one of them then passes the hint to obNext and spawns an effect.
 */
using UnityEngine;
using Holoville.HOTween;
public class Voisen : MonoBehaviour {
    public GameObject obHelp;
    public GameObject obHelpTarget;
    public GameObject effect;
    public GameObject obNext;
    public AudioSource source;


    private bool checkDrap;
    private Vector3 savePos;
    private float checkTime;
    void Start() {
        savePos = transform.position;
    }

    void Update() {
        if (checkDrap) {
            // The pointer is converted to world space, and the item's own z is kept so its depth
            // does not change while dragging.
            Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            target.z = transform.position.z;
            transform.position = target;
            // Without a collider on the first child the item still follows the pointer, but the
            // timer below is skipped.
            if (transform.GetChild(0).gameObject.collider2D == null) {
                return;
            }
            checkTime += Time.deltaTime;
            // Example: at checkTime 0.45 the collider is on. At 0.62 it turns off and the timer
            // restarts from zero, so contacts register only during 0.3 seconds of every 0.6.
            if (checkTime >= 0.3f && checkTime < 0.6f) {
                transform.GetChild(0).gameObject.collider2D.enabled = true;
            }
            if (checkTime >= 0.6f) {
                transform.GetChild(0).gameObject.collider2D.enabled = false;
                checkTime = 0;
            }
        }
    }
    void OnMouseEnter() {
    }
    void OnMouseExit() {
        transform.localScale = new Vector3(1, 1, 1);
    }
    void OnMouseDown() {
        checkDrap = true;
        if (obHelp != null) {
            obHelp.SetActive(false);
        }
        if (obHelpTarget != null) {
            obHelpTarget.SetActive(true);
        }
        transform.GetChild(0).gameObject.SetActive(true);
    }
    void OnMouseUp() {
        checkDrap = false;
        // Release always snaps straight back, with no tween.
        transform.position = savePos;
        if (obHelpTarget != null) {
            obHelpTarget.SetActive(false);
        }
        transform.GetChild(0).gameObject.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D other) {
    }
    void Des() {
        Destroy(gameObject);
    }
    public void IsHelp() {
        obHelp.SetActive(true);
        collider2D.enabled = true;
    }
    public void NextHelp() {
        if (obNext != null) {
            // An obNext that is already active is told to show its hint. An inactive one is only
            // activated.
            if (obNext.activeSelf) {
                obNext.SendMessage("IsHelp", SendMessageOptions.DontRequireReceiver);
            } else {
                obNext.SetActive(true);
            }
        }
        if (effect != null) {
            Instantiate(effect, transform.position, Quaternion.identity);
        }
    }
    public void SavePosition() {
        savePos = transform.position;
    }
    void MoveToSave() {
        GetComponent<Animator>().SetInteger("state", 0);
        TweenParms parms = new TweenParms().Prop("position", savePos).Ease(EaseType.Linear);
        HOTween.To(transform, 1, parms).ApplyCallback(CallbackType.OnComplete,NextHelp);
    }
    void MoveToSave2() {
        GetComponent<Animator>().SetInteger("state", 0);
        TweenParms parms = new TweenParms().Prop("position", savePos).Ease(EaseType.Linear);
        HOTween.To(transform, 1, parms);
    }

    void PlaySource() {
        if (PlayerPrefs.GetInt("Sound") == 0 && source != null) {
            source.Play();
        }
    }
}
