/*
 * Character picker. Clicking the object whose index is 0 saves that index and loads Man1 at once.
 * Any other index first moves the three transforms around over one second, with this object going
 * to one's position, and then saves and loads.
 */
using UnityEngine;
using Holoville.HOTween;
public class MoveDCH : MonoBehaviour {
	public Transform one;
	public Transform two;
	Transform static1;
	Transform static2;
	Transform static3;
	public int index;
	// Use this for initialization
	void Start () {
		// The static fields alias the same transforms rather than storing positions. The tweens
		// therefore aim at positions as they are at click time, not as they were at Start.
		static1 = transform;
		static2 = one;
		static3 = two;
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUpAsButton()
	{
		if (index == 0) {
			CallPick();	
				}
		else
		{
			TweenParms parms=new TweenParms().Prop("position",static2.position).Ease (EaseType.Linear);
			HOTween.To(transform,1,parms).ApplyCallback(CallbackType.OnComplete,CallPick);;

			TweenParms parms1=new TweenParms().Prop("position",static1.position).Ease (EaseType.Linear);
			HOTween.To(two,1,parms1);	
			TweenParms parms2=new TweenParms().Prop("position",static3.position).Ease (EaseType.Linear);
			HOTween.To(one,1,parms2);	
		}
	}
	void CallPick()
	{
		PlayerPrefs.SetInt ("IndexChar", index);
		Application.LoadLevel ("Man1");
	}
}
