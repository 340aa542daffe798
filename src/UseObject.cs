/*
 * Drives one selectable scene item with HOTween tweens. At Start it records a home position and,
 * if isStart is set, begins a hint chain: the item grows to 1.1 scale, shrinks back, then passes
 * the hint to its nextHelp item. Choosing the item slides it to chosePos and then shows obOpen. At
 * the same time every item in obClose loses its collider and slides to endPos, where it reveals a
 * UiDialog child and destroys itself. An item whose collider is off returns from Help at once, so
 * chosen and closed items end the chain.
 */
using UnityEngine;
using Holoville.HOTween;
public class UseObject : MonoBehaviour {
    public GameObject obOpen;
    public GameObject[] obClose;
    public GameObject nextHelp;
    public Vector3 endPos;
    public Vector3 chosePos;
    public bool isStart;

    private Vector3 staticPos;
    private Animator ani;
    public AudioSource source;

    void Start() {
        ani = GetComponent<Animator>();
        // The home position keeps the placed y and z, but x is always -5. MoveToDefault jumps to
        // it and MoveDefault tweens to it.
        staticPos = transform.position;
        staticPos.x = -5;
        if (isStart) {
            Help();
        }
    }

    void Update() {

    }
    void OnMouseUpAsButton() {
        ChoseChar();
    }
    public void ChoseChar() {
        
        // Turning the collider off first blocks further taps and makes Help return early, so any
        // hint chain stops at this item.
        collider2D.enabled = false;
        TweenParms parms = new TweenParms().Prop("position", chosePos).Ease(EaseType.EaseOutSine);
        HOTween.To(transform, 1, parms).ApplyCallback(CallbackType.OnComplete, ShowOb);

        for (int i = 0; i < obClose.Length; i++) {
            // A null entry is skipped; later entries still move and DontDesTroy is reached.
            if (obClose[i] == null) {
                continue;
            }
            obClose[i].collider2D.enabled = false;
            obClose[i].GetComponent<UseObject>().MoveToEnd();
        }
        DontDesTroy();
    }
    void ShowOb() {
        obOpen.SetActive(true);
    }
    public void MoveToEnd() {
        TweenParms parms = new TweenParms().Prop("position", endPos).Ease(EaseType.EaseOutSine);
        HOTween.To(transform, 1, parms).ApplyCallback(CallbackType.OnComplete, Des);
    }
    public void Help() {
        if (!collider2D.enabled) {
            return;
        }
        TweenParms parms = new TweenParms().Prop("localScale", new Vector3(1.1f, 1.1f, 1f)).Ease(EaseType.EaseOutSine);
        HOTween.To(transform, 0.75f, parms).ApplyCallback(CallbackType.OnComplete,Help2);
        // Sound needs the Sound preference to be 0. The isStart check keeps the pulse triggered
        // from Start silent, and clearing the flag below lets later pulses play.
        if (PlayerPrefs.GetInt("Sound") == 0 && source != null && !isStart) {
            source.Play();
        }
        isStart = false;
    }
    void Help2() {
        TweenParms parms = new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutSine);
        HOTween.To(transform, 0.75f, parms).ApplyCallback(CallbackType.OnComplete,NextHelp);
        
    }
    void NextHelp() {
       
        if (nextHelp == null) {
            return;
        }
        
        nextHelp.GetComponent<UseObject>().Help();
    }
    void Des() {
        // Before removing the item, this activates the child at index 2 of the object tagged
        // UiDialog.
        GameObject.FindGameObjectWithTag("UiDialog").transform.GetChild(2).gameObject.SetActive(true);
        Destroy(gameObject);
    }
    public void DontDesTroy() {
        DontDestroyOnLoad(gameObject);
    }
    public void MoveToDefault() {
        transform.position = staticPos;
    }
    public void MoveDefault() {
        TweenParms parms = new TweenParms().Prop("position", staticPos).Ease(EaseType.EaseOutSine);
        HOTween.To(transform, 1, parms);
        ani.SetInteger("state",0);
    }
    public void MoveAction() {
        TweenParms parms = new TweenParms().Prop("position", chosePos).Ease(EaseType.EaseOutSine);
        HOTween.To(transform, 1, parms).ApplyCallback(CallbackType.OnComplete,Learn);
    }
    public void Learn() {
         
        ani.SetInteger("state",1);
    }
    void IsHelp() {
        Help();
    }
    public void Normal() {
        
    }
}
