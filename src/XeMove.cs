/*
 * Moves a vehicle along the points array, one 1.3 second tween per point. Each tween's completion
 * increments index and calls Move again. At an index listed in cua the vehicle turns 180 degrees
 * about y before that leg. The leg to finish eases out. Once index passes finish, the Loading
 * scene is loaded.
 */
using UnityEngine;
using Holoville.HOTween;
public class XeMove : MonoBehaviour {
    public GameObject[] points;
    public int index;
    public int finish;
    public int[] cua;

    void Start() {
	
    }

    void Update() {
	
    }
    public void Move() {
        if (index> finish) {
            Application.LoadLevel("Loading");
            return;
        }
        for (int i = 0; i < cua.Length; i++) {
            if (index == cua[i] ) {
                transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + 180, 0));
            }
        }

        TweenParms parms;
        if (index == finish) {
            parms = new TweenParms().Prop("position", points[index].transform.position).Ease(EaseType.EaseOutSine);
        } else {
            parms = new TweenParms().Prop("position", points[index].transform.position).Ease(EaseType.Linear);
        }
        HOTween.To(transform, 1.3f, parms).ApplyCallback(CallbackType.OnComplete, MoveTemp);
    }
    void MoveTemp() {
        index++;
        Move();
    }
}
