/*
 * Touching starts the game level unless the playground is still animating.
 */
using UnityEngine;

public class FinishTutorial : InputBase {
	public override bool OnTouchDown (Vector2 point)
	{
		if( !PlaygroundController.Instance.animating)
		{
			PlaygroundController.Instance.StartGameLevel();
		}
		return true;
	}
}
