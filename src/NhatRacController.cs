/*
 * Click-triggered toss. Without water, the object falls to endPoint, and Up then Down are chained
 * through OnComplete callbacks: it rises while flipping 180 degrees, then drops while flipping
 * back. ShowEffect then spawns the effect, sends NextHelp and hides the object. With water, a vot
 * instance is created instead and the object is parented to it.
 */
using UnityEngine;
using Holoville.HOTween;
public class NhatRacController : MonoBehaviour {
	public Vector3 endPoint;
	Vector3 upPoint;
	Vector3 downPoint;
	public float y;
	public float time;
	public AudioSource source;
	public GameObject effect;
	public bool water;
	public GameObject vot;
	public GameObject parent;
	// Use this for initialization
	void Start () {
		// Example: an endPoint y of 1 and a y of 0.5 give an upPoint y of 2 and a downPoint y of
		// 0.5.
		upPoint = endPoint;
		upPoint.y += y*2;
		downPoint=endPoint;
		downPoint.y-=y;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUpAsButton()
	{
		if (!water) {
			TweenParms parms=new TweenParms().Prop("position",endPoint).Ease (EaseType.EaseInQuad);
			HOTween.To(transform,time,parms).ApplyCallback(CallbackType.OnComplete,Up);;
		}else
		{
			GameObject vo=Instantiate(vot,transform.position,Quaternion.identity) as GameObject;
			gameObject.transform.parent=vo.transform;
		}

	}
	public void Up()
	{
		if(source!=null)
		source.Play ();
		TweenParms parms=new TweenParms().Prop("position",upPoint).Ease (EaseType.EaseOutQuint);
		HOTween.To(transform,.5f,parms).ApplyCallback(CallbackType.OnComplete,Down);;

		// The rotation tween runs alongside the position tween for the same time. Only the
		// position tween carries the callback, so the chain advances once.
		TweenParms parms1=new TweenParms().Prop("rotation",Quaternion.Euler(new Vector3 (0,0,180))).Ease (EaseType.EaseOutQuint);
		HOTween.To(transform,.5f,parms1);
	}
	public void Down()
	{

		TweenParms parms=new TweenParms().Prop("position",downPoint).Ease (EaseType.EaseInQuint);
		HOTween.To(transform,.5f,parms).ApplyCallback(CallbackType.OnComplete,ShowEffect);;

		TweenParms parms1=new TweenParms().Prop("rotation",Quaternion.Euler(Vector3.zero)).Ease (EaseType.EaseInQuint);
		HOTween.To(transform,.5f,parms1);
	}
	void ShowEffect()
	{
		Instantiate (effect, transform.position, Quaternion.identity);
// DontRequireReceiver keeps this from raising an error when nothing on the object handles
// NextHelp.
gameObject.SendMessage ("NextHelp", SendMessageOptions.DontRequireReceiver);
		gameObject.SetActive (false);
	}
	void Chuot()
	{
		GetComponent<Animator> ().SetInteger ("state", 1);
	}
}
