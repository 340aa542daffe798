/*
 * Swipe pager. A press below world y -2.4 arms a swipe. On release, a horizontal move of at least
 * one world unit slides the object 480 local units, left for a leftward swipe and right for a
 * rightward one. checkMouse blocks all input until the half-second tween finishes.
 */
using UnityEngine;
using Holoville.HOTween;
public class UiNext : MonoBehaviour {
	Vector3 savePos;
	Vector3 endPos;
	bool check;
	bool checkMouse;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)&&!checkMouse) {
			savePos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Presses above y -2.4 clear check, so their release does nothing.
			if(savePos.y>-2.4)
			{
				check=false;
			}else
			{
				check=true;
			}
				}
		if (Input.GetMouseButtonUp (0) &&check&&!checkMouse) {
						endPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
						if (endPos.x+1 <= savePos.x) {
								Next ();
						}
						if (endPos.x-1 >= savePos.x) {
								Back ();
						}
	
					}
	}
	void Next()
	{
		Vector3 endPoint = transform.localPosition;
		endPoint.x -= 480;
		// From x -1440, a further Next would aim at -1920, which is past -1800, so it does
		// nothing. Starting from 0, the pages run from -1440 to 1440.
		if (endPoint.x < -1800)
			return;
		checkMouse = true;
		TweenParms parms = new TweenParms ().Prop ("localPosition", endPoint).Ease (EaseType.EaseInOutQuint);
		HOTween.To (transform, 0.5f, parms).ApplyCallback (CallbackType.OnComplete, CheckMouse);
	}
	void Back()
	{
		Vector3 endPoint = transform.localPosition;
		endPoint.x += 480;
		if (endPoint.x > 1800)
			return;
		checkMouse = true;
		TweenParms parms = new TweenParms ().Prop ("localPosition", endPoint).Ease (EaseType.EaseInOutQuint);
		HOTween.To (transform, 0.5f, parms).ApplyCallback (CallbackType.OnComplete, CheckMouse);
	}
	void CheckMouse()
	{
				checkMouse = false;
	}
}
