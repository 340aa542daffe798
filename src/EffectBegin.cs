/*
 * Moves an object in with HOTween once per enable, delayTime seconds after the first Update. In
 * dialog mode it negates localPosition's x (hoz) or y and yoyos back over two 1 s legs. Otherwise
 * it slides y to 0 in 0.2 s and then sends SavePosition. OnDisable restores the start position and
 * arms the move again.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;
public class EffectBegin : MonoBehaviour
{
	/// <summary>
	/// Ensures Move is scheduled only once per enable.
	/// </summary>
	bool check;
	public bool hoz;
	public float delayTime;
	Vector3 savePos;
	public bool dialog;


	// Use this for initialization
	void Start ()
	{
		// Saved so OnDisable can undo the tween.
		savePos = transform.localPosition;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!check) {
			check = true;
			Invoke ("Move", delayTime);
		}
	}

	void OnDisable ()
	{
		transform.localPosition = savePos;
		check = false;
	}

	void Move ()
	{
		Vector3 z = transform.localPosition;
		if (dialog) {
			if (hoz) {
				z.x *= -1;
			} else {
				z.y *= -1;
			}
			TweenParms parms = new TweenParms ().Prop ("localPosition", z).Ease (EaseType.EaseInOutQuint).Loops (2, LoopType.Yoyo);
			HOTween.To (transform, 1f, parms);
		} else {
			z.y = 0;
			TweenParms parms = new TweenParms ().Prop ("localPosition", z).Ease (EaseType.Linear);
			HOTween.To (transform, 0.2f, parms).ApplyCallback (CallbackType.OnComplete, EndMove);
		}
	}

	void EndMove ()
	{
		// SendMessage tolerates a missing receiver.
		gameObject.SendMessage ("SavePosition", SendMessageOptions.DontRequireReceiver);
	}
}
