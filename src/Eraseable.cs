/*
 * The concrete CanEraseable. A press starts a stroke where the pointer (or the pen) is, and strokes
 * follow while the pointer is held. When the layer is finished, cleared or filled, the hint is
 * passed on once.
 */
using UnityEngine;

public class Eraseable : CanEraseable
{
	bool isDrawn;
	bool isFinished;

	public override void Before_Drawn ()
	{
	}

	public override bool Check_bool ()
	{
		return isDrawn;
	}

	public override void Finish_Fill ()
	{
		Finish ();
	}

	public override void Finish_Clear ()
	{
		Finish ();
	}

	void OnMouseDown ()
	{
		isDrawn = true;
		if (canClear) {
			setCanClear (true);
		}
		if (canFill) {
			setCanFill (true);
		}
	}

	void OnMouseUp ()
	{
		isDrawn = false;
	}

	void Finish ()
	{
		if (isFinished) {
			return;
		}
		isFinished = true;
		SendMessage ("NextHelp", SendMessageOptions.DontRequireReceiver);
	}
}
