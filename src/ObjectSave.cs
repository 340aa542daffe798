/*
 * Persists across scene loads and, each frame, copies the position and scale of the object tagged
 * checkTag. It also copies the sorting layer and order when order is nonzero, and it destroys
 * itself on Home.
 */
using UnityEngine;

public class ObjectSave : MonoBehaviour {
	public string checkTag;
	public int layer,order;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName=="Home")
			Destroy (gameObject);
if (GameObject.FindGameObjectWithTag (checkTag) == null)
			return;
		GameObject ob = GameObject.FindGameObjectWithTag (checkTag);
		transform.position = ob.transform.position;

		transform.localScale = ob.transform.localScale;
		if (order == 0)
			return;
		renderer.sortingLayerID = layer;
		renderer.sortingOrder = order;

	
	}
}
