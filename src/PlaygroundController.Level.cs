using UnityEngine;
using DG.Tweening;

/// <summary>
/// The end of a round and the start of the next: the well-done screens and their targets.
/// </summary>
public partial class PlaygroundController {

	/// <summary>
	/// Ends a round whose goal is met: the clock and the spawning stop, the stars, winning sound
	/// and voice play, and the well-done screen comes in: WellDone at the end of the tutorial,
	/// WellDoneNew at the end of a level. WellDoneScreenActive stays true while it comes in.
	/// </summary>
	public void FruitsLeftFinish(){
		GameObject screen = TutorialDone ? WellDoneNew : WellDone;
		FruitGethered = true;
		WellDoneScreenBool = true;
		TutorialDone = true;
		WellDoneScreenActive = true;
		Stars.Play();
		AudioController.PlaySound(WinningSound);
		AudioController.PlayStream(VoiceSorce,WellDonePeppa);
		screen.SetActive(true);
		screen.transform.localScale = Vector3.zero;
		screen.transform.DOScale(Vector3.one,1f).SetEase(Ease.OutBounce).OnComplete(delegate()
		{
			WellDoneScreenActive = false;
		});
	}

	/// <summary>
	/// Hides the well-done screen and starts the next round: after the tutorial the level's own
	/// goal, after a level a goal larger by DCountRightForLevel, with a 65 second clock.
	/// </summary>
	public void StartGameLevel(){
		GameObject screen = WellDone.activeSelf ? WellDone : WellDoneNew;
		animating = true;
		screen.transform.DOScale(Vector3.zero,0.5f).OnComplete(delegate()
		{
			screen.SetActive(false);
			Stars.Stop();
			if(screen == WellDone){
				SetLevelParametrs();
			}else{
				NeedRightForLevel += DCountRightForLevel;
				RightCount = 0;
			}
			FillBasket();
			FruitsLeft.text = NeedRightForLevel.ToString();
			TimePerLevel = 65f;
			LevelTimer = TimePerLevel;
			TimeSlide.value = 0f;
			FruitGethered = false;
			WellDoneScreenBool = false;
			GenerateItems();
			animating = false;
		});
	}
}
