/*
 * Bobs the object 0.07 local units down and back. Each yoyo pair takes 2 × time, and OnComplete
 * restarts it, so the bobbing never ends.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class EffectSparke : MonoBehaviour
{

	Vector3 pos;
	public float time;
	// Use this for initialization
	void Start ()
	{
		pos = transform.localPosition;
		pos.y -= 0.07f;
		Move ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void Move ()
	{
		TweenParms parms = new TweenParms ().Prop ("localPosition", pos).Ease (EaseType.Linear).Loops (2, LoopType.Yoyo);
		HOTween.To (transform, time, parms).ApplyCallback (CallbackType.OnComplete, Move);
	}
}
