/*
 * The concrete CanEraseable. Without a pen, a press on the layer starts a stroke where the pointer is,
 * and the stroke follows while the pointer is held. With a pen (a tool the player drags), the pen works
 * the layer while the pointer is held, wherever the press began, and each new press starts a new stroke
 * where the pen is. When the layer is finished, cleared or filled, the hint is passed on once.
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
		if (pen == null) {
			return isDrawn;
		}
		if (Input.GetMouseButtonDown (0)) {
			StartStroke ();
		}
		return Input.GetMouseButton (0);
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
		StartStroke ();
	}

	void StartStroke ()
	{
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
