/*
 * Controls a group of items. It shows or hides entries of subs by index and switches their 2D
 * colliders. It also tweens the group back to the position saved at Start with a bounce,
 * re-enabling every child's collider when the tween ends. DisableBoxAll2 hides the hint object and
 * locks all subs, then after 1.5 seconds sends IsHelp to each sub that is not shrunk. When
 * checkDisable is set, disabling the group restores colliders, recenters each child's first child
 * and resets its animation state.
 */
using UnityEngine;
using Holoville.HOTween;
public class UseSubGameobject : MonoBehaviour {

    public GameObject[] subs;
    private Vector3 savePos;
    public GameObject obHelp;
    public bool checkDisable;

    void Start() {
        savePos = transform.position;
    }

    void Update() {

    }
    public void ActiveSub(int index) {
        subs[index].SetActive(true);
    }
    public void HiddenSub(int index) {
        subs[index].SetActive(false);
    }
    public void MoveBegin() {
        TweenParms parms = new TweenParms().Prop("position", savePos).Ease(EaseType.EaseOutBounce);
        HOTween.To(transform, 1.5f, parms).ApplyCallback(CallbackType.OnComplete,EnableBoxAll);
    }
    public void DisableBoxAll() {
        for (int i = 0; i < subs.Length; i++) {
            subs[i].collider2D.enabled = false;
        }
    }
    public void DisableBoxAll2() {
        obHelp.SetActive(false);
        for (int i = 0; i < subs.Length; i++) {
            subs[i].collider2D.enabled = false;
        }
        Invoke("IsHelp", 1.5f);
    }
    public void EnableBoxAll() {
        // This walks the direct transform children rather than subs, so a sub that sits elsewhere
        // keeps its collider state.
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.collider2D.enabled = true;
        }
    }
    public void ShowDressAll(int index) {

        for (int i = 0; i < subs.Length; i++) {
            // Only subs whose parent object is active are told to show the image at index.
            if (subs[i].transform.parent.gameObject.activeSelf) {
                subs[i].GetComponent<UseImageControl>().Show(index);
            }
        }
    }


    public void EnableAll() {

        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    public void DisableAll() {
        for (int i = 0; i < subs.Length; i++) {
            subs[i].SetActive(false);
        }
    }
    public void SmartPick(int index) {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    public void IsHelp() {
        for (int i = 0; i < subs.Length; i++) {
            // Subs shrunk below half width are skipped. For example, a sub with x scale 0.3 gets
            // no hint, while one at 1.0 does.
            if (subs[i].transform.localScale.x>=0.5f) {
                subs[i].SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void SaveAllPos() {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.GetComponent<DrapController>().SavePosition();
        }
    }
    void OnDisable() {
        if (checkDisable) {
            EnableBoxAll();
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).GetChild(0).localPosition = Vector3.zero;
                transform.GetChild(i).gameObject.GetComponent<AnimationController>().SetStateDefault();
            }
        }
    }

    public void ChangeCa(int index) {
        // Every sub is turned off first and then only the one at index is re-enabled, so exactly
        // one stays visible.
        DisableAll();
        subs[index].SetActive(true);
    }
}
