using UnityEngine;
using System.Collections;

public class Demo : MonoBehaviour {

	private AsyncOperation abc;
	// Use this for initialization
	void Start () {
		StartCoroutine ("demo1");
		abc = Application.LoadLevelAsync ("Man1");
		abc.allowSceneActivation = false;
	}
	
	// Update is called once per frame
	void Update () {
		print (abc.progress);
	}

	IEnumerator demo1(){
		yield return new WaitForSeconds(3);
		abc.allowSceneActivation = true;
	}
}
