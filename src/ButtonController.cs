/*
 * A sprite button driven by touch events. Pressing takes focus and shows the pressed sprite, and
 * moving on or off the collider swaps between pressed and normal. Releasing over the collider
 * plays the click sound and runs the action chosen by type. Radio buttons, the sound and music
 * toggles, use a second sprite pair chosen by is_enabled, which mirrors the AudioController
 * setting. Actions call into GameManager, MenuController, PlaygroundController, RateMeDialog and
 * BillingManager.
 */
using UnityEngine;

public class ButtonController : InputBase {

    public enum Button {
        Sounds,
        Music,
        Play,
        Settings,
		Pause,
		Resume,
		Menu,
		Restart,
		Purchase,
        Rate,
        RateNow,
        RateLater,
        SetLevelEasy,
        SetLevelMedium,
        SetLevelHard,
        HelpButton,
        OtherGames,
        NoAds
    };
    public Button type;
    /// <summary>
    /// Index 0 is normal and 1 is pressed; radio buttons also use 2 for normal-off and 3 for
    /// pressed-off, so they need four sprites.
    /// </summary>
    public Sprite[] sprites;
    public bool radio;
    public AudioClip click_sound;
    private SpriteRenderer button_renderer;
    public bool is_enabled = true;

	void Awake()
	{
		// Cached in Awake so that Init, run from Start, can already swap the sprite.
		button_renderer = gameObject.GetComponent<SpriteRenderer>();
	}
	void Start () {
		Init ();
	}

	public void Init () {
        // Radio state is read from AudioController only for Music and Sounds; any other radio
        // button keeps the is_enabled value set in the inspector.
        if (radio) {
			if(type == Button.Music)	{
				SwitchRadio(AudioController.IsMusicEnabled());
			}
			else if(type == Button.Sounds)	{
				SwitchRadio(AudioController.IsSoundsEnabled());
			}
        }
        
        ButtonUp();
	}

    public void SetButtonState(bool enable) {
        is_enabled = enable;
        ButtonUp();
    }

	void SwitchRadio(bool enable) {
        is_enabled = enable;
    }

    public void SoundsButton() {
        // Toggles the setting, then reads it back so the sprite shows what was actually stored.
        AudioController.EnableSounds(!AudioController.IsSoundsEnabled());
        SetButtonState(AudioController.IsSoundsEnabled());
    }

    public void MusicButton() {
        AudioController.EnableMusic(!AudioController.IsMusicEnabled());
        SetButtonState(AudioController.IsMusicEnabled());
    }

    public void PlayButton() {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground);
    }

    public void SettingsButton() {


		if(!MenuController.Instance.MoovingTable)
		{
			// The language menu counts as open when its x lies strictly between -2 and 2, so the
			// button hides it; otherwise it shows it. Presses made while a table is still moving
			// are ignored.
			if(MenuController.Instance.LangMenu.transform.position.x > -2f && MenuController.Instance.LangMenu.transform.position.x < 2f)
			{
				MenuController.Instance.HideLangTable();
			}
			else
			{
				MenuController.Instance.ShowLangMenu();
			}

        }


    }
	public void MenuButton() {
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
    }

	public void PauseButton() {

		PlaygroundController.Instance.Pause ();
    }

	public void ResumeButton() {

    }

	public void RestartButton() {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground);
    }

    public void OtherGame()
    {
        Application.OpenURL("market://search?q=pub:Example+Studio");
    }

  
    public void PurchaseButton() {
		BillingManager.Instance.Purchase("admob");
    }

    public void OnButtonPress() {
        // A missing click sound only prints a warning; the action below still runs.
        if (click_sound != null) {
            AudioController.PlaySound(click_sound);
        } else {
            print("WARNING: Click sound is not attached to button '" + gameObject.name + "'");
        }
        switch (type) {
		case Button.Sounds:
                SoundsButton();
                break;
            case Button.Music:
                MusicButton();
                break;
            case Button.Play:
                PlayButton();
                break;
            case Button.Settings:
                SettingsButton();
                break;
		case Button.Menu:
                MenuButton();
                break;

            case Button.Pause:
                PauseButton();
                break;
            case Button.Resume:
                ResumeButton();
                break;
            case Button.Restart:
                RestartButton();
                break;
            case Button.Purchase:
                PurchaseButton();
                break;

            case Button.Rate:
                RateMeDialog.Instance.GoToRate();
                break;
            case Button.RateNow:
                RateMeDialog.Instance.RateNow();
                break;
            case Button.RateLater:
                RateMeDialog.Instance.RateLater();
                break;

            case Button.SetLevelEasy:
                PlaygroundController.Instance.SetLevelEasy();
                break;
            case Button.SetLevelMedium:
                PlaygroundController.Instance.SetLevelMedium();
                break;
            case Button.SetLevelHard:
                PlaygroundController.Instance.SetLevelHard();
                break;
            case Button.HelpButton:
                HelpButton();
                break;
            case Button.OtherGames:
                OtherGame();
                break;
            case Button.NoAds:
                NoAdsBtn();
                break;
        }
    }

    public void NoAdsBtn() {

        BillingManager.Instance.Purchase("admob");
    }

    public void HelpButton() {
        // LaunchCount is forced to 2 before the same playground transition that PlayButton uses.
        GameManager.Instance.LaunchCount = 2;
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground);
    }

	public void ButtonDown () {
        if (radio) {
            button_renderer.sprite = is_enabled ? sprites[1] : sprites[3];
        } else {
            button_renderer.sprite = sprites[1];
        }
	}

	public void ButtonUp () {
        if (radio) {
            button_renderer.sprite = is_enabled ? sprites[0] : sprites[2];
        } else {
            button_renderer.sprite = sprites[0];
        }
	}

	public override bool OnTouchDown (Vector2 point) {
		// Focus marks this button as the pressed one; OnTouchUp and OnTouchMove act only while it
		// is set.
		focus = true;
		InputManager.Instance.SetFocus(this);
		ButtonDown();
		return true;
	}

	public override bool OnTouchUp (Vector2 point) {
		if (focus) {
			focus = false;
			InputManager.Instance.RemoveFocus(this);
			ButtonUp();
            // The action fires only if the finger is released over the collider, so dragging off
            // the button cancels the press.
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point)) {
				OnButtonPress();
			}
		}
		return true;
	}
	
	public override bool OnTouchMove (Vector2 point) {
		if (focus) { 
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point)) {
				ButtonDown();
			} else {
				ButtonUp();
			}
		}
		return true;
	}

	public override bool OnTouchExit (Vector2 point) {
		// Exit cancels the press: focus is dropped, so a later release fires nothing.
		focus = false;
		ButtonUp();
		return true;
	}

}
