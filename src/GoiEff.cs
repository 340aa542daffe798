using UnityEngine;

public class GoiEff : MonoBehaviour
{
	bool check;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnMouseDown ()
	{
		if (!check) {
			rigidbody2D.AddForce (new Vector2 (Random.Range (-100, 100), 50), ForceMode2D.Force);
			check = true;
			Invoke ("KP",1f);
		}
	}

	void KP()
	{
		check = false;
	}
}
