/*
 * Drag-and-drop piece with hint objects: pressing makes it follow the pointer and swaps box1 for
 * box2, and touching a collider tagged checkTag invokes the handler named by mess on this object
 * through SendMessage. Handlers place it on the target (ChangePos), shrink it away (Eat), send it
 * back (Dont) or count hits (ShowTrigger). Several of them then call NextHelp, which passes the
 * hint to obNext.
 */
using UnityEngine;
using Holoville.HOTween;

public class DrapController : MonoBehaviour {
	public GameObject obHelp;
	public string mess;
	public string checkTag;
	public GameObject obHelpTarget;
	public GameObject effect;
	public GameObject obNext;
	public bool noScale;
	public GameObject obTT;
	public AudioSource source;
	public int index;
	public BoxCollider2D box1, box2;
	public bool drapChar;

	/// <summary>
	/// Static, so hits from every instance add to one count; the third ShowTrigger resets it and
	/// shows image index on the target.
	/// </summary>
	public static int coutTrigger;



	private bool checkTringger;
	private GameObject obTringger;
	private bool checkDrap;
	private Vector3 savePos;
	// Use this for initialization
	void Start () {
		this.savePos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (checkDrap) {
			Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			v.z = transform.position.z;
			transform.position = v; 
		}
	}

	void OnMouseEnter(){
		if (!noScale) {
			transform.localScale = new Vector3 (1.2f, 1.2f, 1);
		}
	}

	void OnMouseExit(){
		transform.localScale = new Vector3 (1, 1, 1);
	}

	void OnMouseDown(){
		this.checkDrap = true;
		box1.enabled = false;
		box2.enabled = true;

		if (obHelp != null) {
			obHelp.SetActive (false);
		}
		if (obHelpTarget != null) {
			obHelpTarget.SetActive(true);
		}
	}

	void OnMouseUp(){
		// After ChangePos the piece stays placed, and with drapChar a release leaves it where it
		// was dropped.
		if (checkTringger) {
			return;
		}

		if (drapChar) {
			this.checkDrap = false;
			return;
		}

		this.checkDrap = false;
		transform.position = this.savePos;		
		if (obHelpTarget != null) {
			obHelpTarget.SetActive(false);
		}

		box2.enabled = false;
		box1.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == this.checkTag) {
			this.obTringger = other.gameObject;
			// With DontRequireReceiver, a mess that names no method is ignored.
			gameObject.SendMessage(this.mess,SendMessageOptions.DontRequireReceiver);

		}
	}

	void ShowTrigger(){
		obHelpTarget.SetActive (false);
		Instantiate (effect, obTringger.transform.position, Quaternion.identity);
		coutTrigger++;
		PlaySource ();
		if (coutTrigger == 3) {
			coutTrigger = 0;
			this.checkDrap = false;
			transform.position = this.savePos;		

			obTringger.GetComponent<UseImageControl>().Show(index);
			box1.enabled = true;
			box2.enabled = false;
		}


	}

	void Des(){
		Destroy (this.gameObject);
	}

	public void IsHelp(){
		obHelp.SetActive (true);
		this.GetComponent<Collider2D> ().enabled = true;
	}

	public void NextHelp(){
		if (obNext != null) {
			// An obNext that is already active is asked to show its hint through IsHelp; an
			// inactive one is only activated.
			if(obNext.activeSelf )
			{
				obNext.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
				
			}else{
				obNext.SetActive(true);
			}
		}
		if (effect != null) {
			Instantiate(effect,this.gameObject.transform.position,Quaternion.identity);
		}
	}

	public void SavePosition(){
		this.savePos = transform.position;
	}

	void MoveToSave(){
		GetComponent<Animator> ().SetInteger ("state", 0);
		TweenParms tween = new TweenParms ().Prop ("position", this.savePos).Ease (EaseType.Linear);
		// Tweens back to the saved position over one second, then passes the hint on.
		HOTween.To (this.gameObject.transform, 1, tween).ApplyCallback (CallbackType.OnComplete,NextHelp);
	}
	void MoveToSave2(){
		GetComponent<Animator> ().SetInteger ("state", 0);
		TweenParms tween = new TweenParms ().Prop ("position", this.savePos).Ease (EaseType.Linear);
		HOTween.To (this.gameObject.transform, 1, tween);
	}
	void MoveToSaveTT(){
		// Asks obTT to run its own MoveToSave2.
		obTT.SendMessage ("MoveToSave2", SendMessageOptions.DontRequireReceiver);

	}

	void PlaySource(){
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
	}

	void Eat(){
		this.checkDrap = false;
		transform.position = obTringger.transform.position;

		TweenParms tween = new TweenParms ().Prop ("localScale", Vector3.zero).Ease (EaseType.Linear);
		HOTween.To (this.gameObject.transform, 1, tween);
		PlaySource ();
		NextHelp ();
	}

	void ChangePos(){
		this.checkDrap = false;
		transform.position = obTringger.transform.position;
		if (obTringger.GetComponent<Renderer> () != null) {
			// Copies sorting order and layer so the placed piece draws at the target's depth.
			this.GetComponent<Renderer> ().sortingOrder = obTringger.GetComponent<Renderer> ().sortingOrder;
			this.GetComponent<Renderer> ().sortingLayerID = obTringger.GetComponent<Renderer> ().sortingLayerID;
		}
		// checkTringger makes later releases be ignored, and with both colliders disabled the
		// piece receives no more mouse presses.
		checkTringger = true;
		box1.enabled = false;
		box2.enabled = false;		
		this.obHelpTarget.SetActive (false);
		NextHelp ();
	}

	void Dont(){
		transform.position = this.savePos;
		this.checkDrap = false;
	}
}
