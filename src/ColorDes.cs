/*
 * Static colour helpers: ColorFaceUp raises alpha by 0.5 when it is below 1, which can exceed 1
 * (0.8 becomes 1.3); the comparisons measure RGB distance only, ignoring alpha, against 0.1 or a
 * given limit.
 */
using UnityEngine;

public class ColorDes : MonoBehaviour {
	public Color a;
	public Color b;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static Color ColorFaceUp(Color input){
		Color color = input;
		if (color.a < 1) {
			color.a+=0.5f;
		}
		return color;
	}

	public static bool Compare(Color x, Color y){
		Color color = x - y;
		Vector3 v = new Vector3 (color.r,color.g,color.b);
		
		if (v.magnitude < 0.1f) {
			return true;
		}
		return false;
	}

	public static bool CompareValue(Color x, Color y, float v){
		Color color = x - y;
		Vector3 q = new Vector3 (color.r,color.g,color.b);

		if (q.magnitude < v) {
			return true;
		}
		return false;
	}
}
