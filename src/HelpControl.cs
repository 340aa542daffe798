/*
 * Animates a hint. With drap it tweens position to an offset and back, endlessly; otherwise it
 * pulses the local scale between about 1 and 1.15.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HelpControl : MonoBehaviour
{
	int i;
	public bool drap;
	public bool hoz;
	public float x;
	Vector3 save;
	Vector3 end;

	// Use this for initialization
	void Start ()
	{
		i = 1;
		save = transform.position;
		end = save;
		if (hoz) {
			// hoz moves the target along y; otherwise along x.
			end.y += x;
		} else {
			end.x += x;
		}
		if (drap) {
			HelpDrap ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!drap) {
			Vector3 a = transform.localScale;
			// The scale grows at 1/3 per second, so each half of the pulse takes about 0.45 s.
			if (a.y >= 1.15f) {
				i = -1;
			}

			if (a.y <= 1) {
				i = 1;
			}

			a.y += i * Time.deltaTime / 3;
			a.x += i * Time.deltaTime / 3;
			transform.localScale = a;
		}
	}

	void HelpDrap ()
	{
		TweenParms parms = new TweenParms ().Prop ("position", end).Ease (EaseType.Linear).Loops (2, LoopType.Yoyo);
		HOTween.To (transform, 0.75f, parms).ApplyCallback (CallbackType.OnComplete, HelpDrap);
	}
}
