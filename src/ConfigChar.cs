using UnityEngine;

public class ConfigChar : MonoBehaviour {

	public static int vongtay = 0, vongco = 0,
		maumi = 0, moi = 0, maumat = 0, mauma = 0,
		vay = 0, gay = 0, vuongmien = 0, longmay = 0;
	public static int kieutoc=0;
	public static Color mautoc=Color.white;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
