/*
 * Holds handlers called by name. A collider tagged checktag is remembered, and mess is sent to
 * this object, so mess picks which handler runs. Update runs the two fade states. Sounds play only
 * when the stored "Sound" value is 0, which is also PlayerPrefs' default for a missing key.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ImageControl : MonoBehaviour
{
	public GameObject duplicate;
	public GameObject shadow;
	public string checktag;
	public string mess;
	GameObject obTrigger;
	bool checkShowToHidden;
	bool check;
	public AudioSource source;
	public Material[] mater;
	public GameObject effect;
	bool checktoShow;

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Fades in at 0.5 per second; once alpha reaches 1 it also subtracts deltaTime, a net fall
		// of 0.5 per second, so about 2 s up and 2 s down.
		if (checkShowToHidden) {
			Color colora = GetComponent<SpriteRenderer> ().color;
			colora.a += Time.deltaTime * 0.5f;
			if (colora.a >= 1f) {
				check = true;
			}
			if (check) {
				colora.a -= Time.deltaTime;
			}

			GetComponent<SpriteRenderer> ().color = colora;
			if (colora.a <= 0) {
				checkShowToHidden = false;
			}
		}

		// Fades in only, stopping at alpha 1.
		if (checktoShow) {
			Color colora = GetComponent<SpriteRenderer> ().color;
			colora.a += Time.deltaTime * 0.5f;
			GetComponent<SpriteRenderer> ().color = colora;
			if (colora.a >= 1) {
				checktoShow = false;
			}
		}
	}

	public void ToShow ()
	{
		checktoShow = true;
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
	}

	public void Show (Sprite sprite)
	{
		duplicate.GetComponent<SpriteRenderer> ().sprite = sprite;
		shadow.SetActive (true);
	}

	void Show2 ()
	{
		renderer.enabled = true;
	}

	void Show1 ()
	{
		Color colora = GetComponent<SpriteRenderer> ().color;
		colora.a += 0.5f;
		if (colora.a >= 1) {
			colora.a = 1;
		}
		GetComponent<SpriteRenderer> ().color = colora;
	}

	void Show3 ()
	{
		Color colora = GetComponent<SpriteRenderer> ().color;
		colora.a += 0.2f;
		if (colora.a >= 1) {
			colora.a = 1;
		}
		GetComponent<SpriteRenderer> ().color = colora;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == checktag) {
			obTrigger = other.gameObject;
			SendMessage (mess, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Hidden ()
	{
		Color colora = GetComponent<SpriteRenderer> ().color;
		colora.a -= 0.5f;
		GetComponent<SpriteRenderer> ().color = colora;
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		} 
	}

	void Hidden2 ()
	{
		Color colora = GetComponent<SpriteRenderer> ().color;
		// From alpha 1, three calls give 0.65, 0.3 and −0.05; the third disables the collider.
		colora.a -= 0.35f;
		GetComponent<SpriteRenderer> ().color = colora;
		if (colora.a < 0) {
			collider2D.enabled = false;
		}
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
	}

	void Hidden3 ()
	{
		Color colora = GetComponent<SpriteRenderer> ().color;
		print (colora.a);
		// Same steps as Hidden2, but the third call deactivates the object.
		colora.a -= 0.35f;
		GetComponent<SpriteRenderer> ().color = colora;
		if (colora.a < 0) {
			gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
	}

	void Dinh ()
	{
		// Parents this object to the last trigger so it follows it; a trigger must have entered
		// first.
		transform.parent = obTrigger.transform;
	}

	void ShowToHidden ()
	{
		checkShowToHidden = true;
		check = false;
	}

	void RunAni ()
	{
		collider2D.enabled = false;
		GetComponent<Animator> ().SetInteger ("state", 1);
	}

	void EndAni ()
	{
		// Scene is set to 1 just before it is read, so the first branch loads "Man1".
		PlayerPrefs.SetInt ("Scene", 1);
		if (MyAdsManager.GetNumAdsShow() >= 4) {
			Application.LoadLevel ("Man" + PlayerPrefs.GetInt ("Scene", 1));
		} else {
			Application.LoadLevel ("Loading");
		}
	}

	void GotGiay ()
	{
		Vector3 v = transform.rotation.eulerAngles;
		v.z += 3;
		transform.rotation = Quaternion.Euler (v);
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
	}

	void ShowNow ()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
		renderer.enabled = true;
	}

	void HiddenNow ()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
		if (effect != null) {
			Instantiate (effect, transform.position, Quaternion.identity);
		}
		renderer.enabled = false;
		collider2D.enabled = false;
	}

	void ShowSub ()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}
		transform.GetChild (0).gameObject.SetActive (true);
		// Picks the child's particle material by the trigger's ItemControll.index.
		if (obTrigger != null && obTrigger.GetComponent<ItemControll> () != null) {
			transform.GetChild (0).gameObject.particleSystem.renderer.material = mater [obTrigger.GetComponent<ItemControll> ().index];
		}
	}

	void HiddenSub ()
	{
		transform.GetChild (0).gameObject.SetActive (false);
	}

	void RunAnim ()
	{
		GetComponent<Animator> ().SetInteger ("state", 1);
	}

	void SetAniDefault ()
	{
		GetComponent<Animator> ().SetInteger ("state", 0);
	}

	void RungLong ()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			if (source != null) {
				source.Play ();
			}
		}

		collider2D.enabled = false;
		// Collision is turned off and the object falls at half gravity for 1 s before Des destroys
		// it.
		rigidbody2D.gravityScale = 0.5f;
		Invoke ("Des", 1f);
	}

	void Des ()
	{
		Destroy (gameObject);
	}

	void PlaySource ()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			source.Play ();
		}
	}

	void StopSource ()
	{
		if (effect != null) {
			Instantiate (effect, transform.position, Quaternion.identity);
		}
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			source.Stop ();
		}
	}

	void SaveRo ()
	{
		print ("abc");
		transform.rotation = Quaternion.Euler (Vector3.zero);
		// Resets the rotation, then asks this object's NextHelp handler, if any, to advance the
		// hint chain.
		gameObject.SendMessage ("NextHelp", SendMessageOptions.DontRequireReceiver);
	}
}
