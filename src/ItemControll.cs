/*
 * Steps through a chain of hints by message. NextHelp hides this item's obHelp. It then activates
 * nextHelp, or sends IsHelp if nextHelp is already active, which enables its collider and shows
 * its obHelp. Next asks the parent to advance, spawns effect and, if tagParent is set, reparents
 * this object.
 */
using UnityEngine;

public class ItemControll : MonoBehaviour
{
	public GameObject nextHelp;
	public GameObject obHelp;
	public GameObject effect;
	public string tagParent;
	/// <summary>
	/// Read by ImageControl.ShowSub to choose a particle material.
	/// </summary>
	public int index;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void IsHelp ()
	{
		collider2D.enabled = true;
		obHelp.SetActive (true);
	}

	void NextHelp ()
	{
		if (obHelp != null) {
			obHelp.SetActive (false);
		}
		// An inactive nextHelp is only activated, so its collider and obHelp aren't touched here.
		if (nextHelp.activeSelf) {
			nextHelp.SendMessage ("IsHelp", SendMessageOptions.DontRequireReceiver);
		} else {
			nextHelp.SetActive (true);
		}
		if (effect != null) {
			Instantiate (effect, transform.position, Quaternion.identity);
		}
	}

	void HelpParent ()
	{
		transform.parent.gameObject.SendMessage ("IsHelp", SendMessageOptions.DontRequireReceiver);
	}

	void Next ()
	{
		transform.parent.gameObject.SendMessage ("NextHelp", SendMessageOptions.DontRequireReceiver);
		ShowEffect ();
		// With an empty tagParent the object keeps its current parent.
		if (tagParent != string.Empty) {
			SetParent ();
		}
	}

	void Des ()
	{
		Destroy (gameObject);
	}

	void ShowEffect ()
	{
		if (effect != null) {
			Instantiate (effect, transform.position, Quaternion.identity);
		}
	}

	void SetParent ()
	{
		// Uses the first object found with the tag; a missing tag leaves nothing to parent to.
		transform.parent = GameObject.FindGameObjectWithTag (tagParent).transform;
	}
	
}
