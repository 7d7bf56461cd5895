/*
 * Touching restarts the feather particles from the beginning, plays the bird sound and consumes
 * the touch.
 */
using UnityEngine;

public class BirgScript : InputBase {
	public ParticleSystem Feather;
	public override bool OnTouchDown (Vector2 point)
	{
		Feather.Stop ();
		Feather.Play ();
		AudioController.PlaySound (PlaygroundController.Instance.BirdSound, new Vector3());
		return true;
	}
}
