using UnityEngine;

public class GameController : MonoBehaviour
{
	public static bool checkBox;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
