/*
 * Handles touch-down by returning true and doing nothing else.
 */
using UnityEngine;

public class FadeScript : InputBase {
	public override bool OnTouchDown (Vector2 point)
	{
		return true;
	}
}
