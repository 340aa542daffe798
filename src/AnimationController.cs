/*
 * Sets the attached Animator's integer parameter state back to 0 on request.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	public void SetStateDefault()
	{
		GetComponent<Animator> ().SetInteger ("state", 0);
	}
}
