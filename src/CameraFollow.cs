/*
 * Sets the main camera's aspect ratio and, if checkcam is set, pans the camera out to x 24 and
 * back on start. The Escape key toggles the action object.
 */
using UnityEngine;
using Holoville.HOTween;
public class CameraFollow : MonoBehaviour {

	// Use this for initialization
	public GameObject action;
	void Start () {
		Camera.main.aspect = scalesize;
		if(checkcam)
		{	
			TweenParms parms = new TweenParms().Prop("position",new Vector3(24,0,-20)).Ease(EaseType.Linear);
			// MoveDown starts only after the three-second pan finishes.
			HOTween.To(transform,3,parms).ApplyCallback(CallbackType.OnComplete,MoveDown);
		}
	}
	void MoveDown( ) {
		TweenParms parms = new TweenParms().Prop("position",new Vector3(0,0,-20)).Ease(EaseType.Linear);
		HOTween.To(transform,2,parms);
	}
	// Update is called once per frame
	bool checkPlay;
	public bool showbanner;
	public bool checkcam;
	/// <summary>
	/// Defaults to 1200/720, about 1.67.
	/// </summary>
	public float scalesize = 1200f/ 720f;
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && action !=null )
		{
			if(action.activeSelf)
			{
				action.SetActive(false);
			}
			else
			{
				action.SetActive(true);
			}
		}
	}
}
