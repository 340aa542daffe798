/*
 * Toggles mi. It stays hidden for delayTime, then Nham and Mo1 alternate at 0.2 s. A matching
 * trigger keeps mi shown for 5 s before the cycle restarts.
 */
using UnityEngine;

public class IdleChar : MonoBehaviour
{
	public GameObject mi;
	public float delayTime;
	int dem;
	public bool checkSpa;
	public string[] listTag;
	bool checkTrigger;

	// Use this for initialization
	void Start ()
	{
		Mo (delayTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// Triggers react only when checkSpa is set and no 5 s hold is running.
		if (!checkSpa) {
			return;
		}

		if (checkTrigger) {
			return;
		}

		for (int i = 0; i < listTag.Length; i++) {
			if (other.gameObject.tag == listTag [i]) {
				NhamMat ();
				return;
			}
		}

	}

	void Nham ()
	{
		dem++;
		mi.SetActive (true);
		// The third call shows mi and then hides it again at once through Mo, so each cycle shows
		// two 0.2 s flashes.
		if (dem == 3) {
			dem = 0;
			Mo (delayTime);
		} else if (dem < 3) {
			Invoke ("Mo1", 0.2f);
		}
	}

	void Mo (float time)
	{
		mi.SetActive (false);
		Invoke ("Nham", time);
	}

	void Mo1 ()
	{
		mi.SetActive (false);
		Invoke ("Nham", 0.2f);
	}

	public void NhamMat ()
	{
		// Stops pending Nham and Mo1 calls so they can't hide mi during the 5 s hold.
		CancelInvoke ();
		checkTrigger = true;
		dem = 4;
		mi.SetActive (true);
		Invoke ("Binhthuong", 5f);
	}

	public void Binhthuong ()
	{
		checkTrigger = false;
		dem = 0;
		mi.SetActive (false);
		Mo (delayTime);
	}
}
