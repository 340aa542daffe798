/*
 * Shows a popup for its audio clip's length, then activates nen if it is set and shrinks the popup
 * to zero over one second. Des then loads Home when endgame is set and hides the popup.
 */
using UnityEngine;
using Holoville.HOTween;
public class PopupController : MonoBehaviour {
	public AudioSource source;
	public GameObject nen;
	public bool endgame;
	// Use this for initialization
	void Start () {
		Invoke ("Deactive", source.clip.length);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Deactive()
	{
		if(nen!=null)
		nen.SetActive (true);

		TweenParms parms=new TweenParms().Prop("localScale",Vector3.zero).Ease (EaseType.Linear);
		HOTween.To(transform,1,parms).ApplyCallback(CallbackType.OnComplete,Des);;
	}
	void Des()
	{
		if(endgame)
			Application.LoadLevel("Home");
		gameObject.SetActive (false);
	}
}
