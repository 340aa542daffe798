/*
 * Swims the object to the mirrored x and a random y in [−y, y], turns it 180° about the y axis on
 * arrival, and repeats from there.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Fish : MonoBehaviour
{
	public float y;
	bool check;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!check) {
			check = true;
			Swim ();
		}
	}

	void Swim ()
	{
		Vector3 v = transform.position;
		v.x = -1 * v.x;
		v.y = Random.Range (-1 * y, y);
		TweenParms parms = new TweenParms ().Prop ("localPosition", v).Ease (EaseType.Linear);
		// Each leg lasts a random 3 to 8 seconds.
		HOTween.To (transform, Random.Range (3f, 8f), parms).ApplyCallback (CallbackType.OnComplete, Quay);
	}

	void Quay ()//ccallBak
	{
		Vector3 v1 = transform.rotation.eulerAngles;
		// Flipping yaw faces the sprite the other way before the next leg.
		v1.y += 180;
		transform.rotation = Quaternion.Euler (v1);
		Swim ();
	}

	void OnDisable ()
	{
		check = false;
	}

	
}
