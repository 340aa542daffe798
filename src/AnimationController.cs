using UnityEngine;

public class AnimationController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetStateDefault()
	{
		GetComponent<Animator> ().SetInteger ("state", 0);
	}
}
