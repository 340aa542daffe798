using UnityEngine;

public class ColorPen : MonoBehaviour {

	public Color cl;
	public GameObject table;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUpAsButton(){
		table.GetComponent<DrawnFinal>().myColor = cl;
	}
}
