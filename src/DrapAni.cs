/*
 * Drags the object with the pointer while held, swapping col1 for col2 during the drag, and snaps
 * it back to the saved position on release. Touching a collider tagged checkTag sets animator
 * state 1, ends the drag and plays the sound when the Sound preference is 0.
 */
using UnityEngine;
using Holoville.HOTween;

public class DrapAni : MonoBehaviour {
	public string checkTag;
	public GameObject effect;
	public GameObject obNext;
	public AudioSource source;
	public Collider2D col1,col2;

	private bool checkDrap;
	private Vector3 savePos;
	private float checkTime;
	private Animator ani;

	// Use this for initialization
	void Start () {
		this.savePos = transform.position;
		ani = GetComponent<Animator> ();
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
		
	}

	void OnMouseExit(){
		transform.localScale = new Vector3 (1, 1, 1);
	}

	void OnMouseDown(){
		this.checkDrap = true;
		col1.enabled = false;
		col2.enabled = true;

	}

	void OnMouseUp(){
		// Colliders are restored first; if a trigger already ended the drag, the object is not
		// snapped back.
		col2.enabled = false;
		col1.enabled = true;

		if (!checkDrap) {
			return;
		}
		this.checkDrap = false;
		transform.position = this.savePos;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == this.checkTag) {
			ani.SetInteger ("state", 1);
			checkDrap = false;
			if (PlayerPrefs.GetInt ("Sound") == 0) {
				source.Play ();
			}
		}
	}

	void SetDefault(){
		ani.SetInteger ("state", 0);
		checkDrap = true;
	}

	void Des(){
		Destroy (this.gameObject);
	}

	public void SavePosition(){
		this.savePos = transform.position;
	}

	void PlaySource(){
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
	}
}
