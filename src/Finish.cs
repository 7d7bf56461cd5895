/*
 * Touching starts the game level, but only while the playground is not animating and no well-done
 * screen is showing.
 */
using UnityEngine;

public class Finish : InputBase {
	public override bool OnTouchDown (Vector2 point)
	{
		if( !PlaygroundController.Instance.animating && !PlaygroundController.Instance.WellDoneScreenActive)
		{
			PlaygroundController.Instance.StartGameLevel();
		}
		return true;
	}
}
