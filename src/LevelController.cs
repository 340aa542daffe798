/*
 * Drives one level button. SetProperties, when it is sent, unlocks or locks the button against the
 * saved Level. A click stores this level as Scene and sends the Xe-tagged object's XeMove to moc.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	public int level;
	public int moc;
	bool status;
	Animator ani;
	float sec;
	// Use this for initialization
	void Start () {
		ani = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {

	}
	void SetProperties()
	{
		// The button is unlocked when the saved Level, which defaults to 1, is at least this
		// button's level. Children show sprite 0 when unlocked and sprite 1 when locked.
		if (PlayerPrefs.GetInt ("Level", 1)>= level) {
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild (i).gameObject.GetComponent<UseImageControl> ().Show (0);
			collider2D.enabled=true;
			// Example: level 2 with a saved Level of 3 first jumps after 4 seconds (2*3-2) and
			// then every 9 seconds (3*3).
			InvokeRepeating("Jump",level*3-2,PlayerPrefs.GetInt("Level",1)*3);
		}
		else 
		{
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild (i).gameObject.GetComponent<UseImageControl> ().Show (1);
			collider2D.enabled=false;
		}
		status = true;
	}
	void OnMouseEnter()
	{
		transform.GetChild (0).transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
	}
	void OnMouseExit()
	{
		transform.GetChild (0).transform.localScale = new Vector3 (1f, 1f, 1f);
	}
	void OnMouseUpAsButton()
	{
		PlayerPrefs.SetInt ("Scene", level);
		GameObject xe=GameObject.FindGameObjectWithTag("Xe");
		xe.GetComponent<XeMove> ().finish = moc;
		xe.GetComponent<XeMove> ().Move ();
	}
	void Jump()
	{
		ani.SetInteger ("state", 1);
	}
	void SetDefaultState()
	{
		ani.SetInteger ("state", 0);
	}
}
