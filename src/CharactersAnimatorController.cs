/*
 * Drives a character's Animator bools and voice clips according to characterType. randomAction and
 * randomObligatoryAction first reset the character to idle, then may set one action bool at
 * random. grunt, laughter and peppaThisWay play clips on GameManager's per-character audio
 * sources. Mom, Cashier and CgeckOut match no case in any switch, so for them only stand, jump and
 * peppaThisWay have any effect.
 */
using UnityEngine;

public class CharactersAnimatorController : MonoBehaviour {

	public Animator animator { get; set; }
	public Character characterType;
	public AudioClip laughterAudioclip;
	public AudioClip gruntingAudioclip;
	public AudioClip thisWayAudioclip;

	public enum Character {
		Peppa = 0,
		Dad = 1,
		George = 2,
		Mom = 3,
		Cashier = 4,
		CgeckOut = 5


	};

	void Awake(){
		animator = GetComponent<Animator>();
	}

	public void peppaThisWay(){
		AudioController.PlayStream (GameManager.Instance.peppaAudioSource, thisWayAudioclip );
	}


	public void randomObligatoryAction(){
		backToIdle ();
		switch (characterType) {
		case Character.Dad:
		case Character.George:
			// Integer Random.Range excludes its upper bound, so rand is 0 or 1: an even choice
			// between grunting and laughing.
			int rand = Random.Range (0, 2);
			switch (rand) {
			case (0):
				animator.SetBool ("isGrunting", true);
				break;
			case (1):
				animator.SetBool ("isLaughing", true);
				break;
			}
			break;
		}
	}

	public void randomAction(){
		backToIdle ();
		switch (characterType) {
		case Character.Peppa:
			// rand is 0..8, so value 5 sets thisWay, 7 sets laughing and 2 sets grunting, each
			// with a 1-in-9 chance; the other six values leave the character idle.
			int rand = Random.Range (0, 9);
			if (rand == 5) {
				animator.SetBool ("thisWay", true);
				animator.SetBool ("isGrunting", false);
				animator.SetBool ("isLaughing", false);
			}
			if (rand == 7) {
				animator.SetBool ("thisWay", false);
				animator.SetBool ("isGrunting", false);
				animator.SetBool ("isLaughing", true);
			}
			if (rand == 2) {
				animator.SetBool ("thisWay", false);
				animator.SetBool ("isGrunting", true);
				animator.SetBool ("isLaughing", false);
			}

			break;
		
		case Character.Dad:
		case Character.George:
			// rand is 0..14, so grunting and laughing each have a 1-in-15 chance; otherwise the
			// character stays idle.
			rand = Random.Range (0, 15);
			switch (rand) {
			case (0):
				animator.SetBool ("isGrunting", true);
				break;
			case (1):
				animator.SetBool ("isLaughing", true);
				break;
			}
			break;
		}
	}

	public void grunt(){
		switch (characterType) {
		case Character.Dad:
			AudioController.PlayStream (GameManager.Instance.dadAudioSource, gruntingAudioclip);
			break;
		case Character.Peppa:
			AudioController.PlayStream (GameManager.Instance.peppaAudioSource, gruntingAudioclip);
			break;
		case Character.George:
			AudioController.PlayStream (GameManager.Instance.georgeAudioSource, gruntingAudioclip);
			break;
		}
	}

	/// <summary>
	/// Each case clears only the bools that character uses: thisWay for Peppa, and isJumping for
	/// Dad and George.
	/// </summary>
	public void backToIdle(){
		switch (characterType) {
		case Character.Peppa:
			animator.SetBool ("isGrunting", false);
			animator.SetBool ("isLaughing", false);
			animator.SetBool ("thisWay", false);
			
			break;
		case Character.Dad:
			animator.SetBool ("isLaughing", false);
			animator.SetBool ("isGrunting", false);
			animator.SetBool ("isJumping", false);
			break;
		case Character.George:
			animator.SetBool ("isGrunting", false);
			animator.SetBool ("isLaughing", false);
			animator.SetBool ("isJumping", false);
			break;
		}
	}



	public void stand(){
		animator.SetBool ("isStand", true);
		animator.SetBool ("isGrunting", false);
		animator.SetBool ("isLaughing", false);
		animator.SetBool ("isJumping", false);
		animator.SetBool ("thisWay", false);
	}

	public void laughter(){
		switch (characterType) {
		case Character.Dad:
			AudioController.PlayStream (GameManager.Instance.dadAudioSource, laughterAudioclip);
			break;
		case Character.Peppa:
			AudioController.PlayStream (GameManager.Instance.peppaAudioSource, laughterAudioclip);
			break;
		case Character.George:
			AudioController.PlayStream (GameManager.Instance.georgeAudioSource, laughterAudioclip);
			break;
		}
	}

	public void jump(){
		animator.SetBool ("isJumping", true);
	}
	

}
