/*
 * A duck that plays its sound and puffs feathers when touched. While the game is not paused, it
 * swims sideways and turns around at the screen edges. StepScale sets the direction, 1 for right
 * and -1 for left, and the sprite is mirrored to match. ChangeAv blocks another turn until the
 * duck is back within x -1..1, so it cannot flip repeatedly while still past an edge.
 */
using UnityEngine;

public class DuckScript : InputBase {
	public ParticleSystem Feather;
	public float DuckSpeed;
	public AudioClip duck;
	public int StepScale;
	private bool ChangeAv = true;

	public override bool OnTouchDown (Vector2 point)
	{
		Feather.Play ();
		AudioController.PlaySound (duck);
		return false;
	}

	public void MoveDuck()
	{
		Vector3 pos = gameObject.transform.position;
			pos.x += DuckSpeed * Time.deltaTime * StepScale;
		gameObject.transform.position = pos;
	}

	public void ChangeVector(bool value)
	{
		ChangeAv = false;
		if(value) StepScale = -1; else StepScale = 1;

		gameObject.transform.localScale = new Vector3 (-StepScale,1,1);
	}

	void Update()
	{
		if(!PlaygroundController.Instance.PausePressed)
		{
			MoveDuck();
			if(transform.position.x >= -1 &&  transform.position.x <= 1)
			{
				ChangeAv = true;
			}


			if(transform.position.x >= GetScreen.right && ChangeAv== true)
			{
				ChangeVector(true);
			}
			if(transform.position.x <= GetScreen.left && ChangeAv== true)
			{
				ChangeVector(false);
			}
		}
	}

}
