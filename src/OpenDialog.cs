using UnityEngine;

public class OpenDialog : MonoBehaviour {
	public GameObject dialogOpen;
	public GameObject[] close;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		dialogOpen.SetActive (true);
		for (int i = 0; i < close.Length; i++) {
			if(close[i]!=null)
			close [i].SetActive (false);
		}
	}
}
