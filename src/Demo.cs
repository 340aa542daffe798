using UnityEngine;
using System.Collections;

public class Demo : MonoBehaviour {

	private AsyncOperation loadOperation;
	// Use this for initialization
	void Start () {
		StartCoroutine ("demo1");
		loadOperation = Application.LoadLevelAsync ("Man1");
		loadOperation.allowSceneActivation = false;
	}
	
	// Update is called once per frame
	void Update () {
		print (loadOperation.progress);
	}

	IEnumerator demo1(){
		yield return new WaitForSeconds(3);
		loadOperation.allowSceneActivation = true;
	}
}
