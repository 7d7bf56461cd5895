/*
 * Drives the menu scene through the scripted steps of the Play base class. It checks theme choice
 * by device language, the settings language table, the sound and music switches, the difficulty
 * buttons and the pressed look of radio buttons. Each test saves any preferences it needs before
 * Start, then sends tap, wait, show and drag steps through Run. It asserts on the text Run returns
 * or on the live controllers. Several tests restart with quit and Start in between to prove that a
 * choice outlived the restart.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Returns just the sprite's name, so button looks such as the on, off, _dark and _down
    /// variants are compared as plain strings.
    /// </summary>
    static string Sprite(string name)
    {
        return Find<SpriteRenderer>(name).sprite.name;
    }

    string Theme(SystemLanguage language)
    {
        // Start takes the device language here, so the theme is settled before any menu step runs.
        Start(language);
        // The five-second wait lets the menu finish appearing before the shows and the tap;
        // TableRec is shown after entering the playground, so its sprite joins the text the caller
        // checks.
        string shown = Run("wait 5", "show MenuFon", "show Level_1", "tap PlayBtn", "wait 1", "show TableRec");
        PlaygroundController pc = PlaygroundController.Instance;
        // The first character's name and the FruitsLeft font are appended, so one string covers
        // menu, level button, table and playground.
        return shown + pc.PlayerPool[0].name + " " + pc.FruitsLeft.font.name;
    }

    [Fact]
    public void AnEnglishDeviceGetsTheHippoThemeAndAnyOtherLanguageThePeppaTheme()
    {
        string hippo = Theme(SystemLanguage.English);
        string peppa = Theme(SystemLanguage.German);
        // The theme's date is read the same under a device culture with another calendar.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is swapped only around the third run and restored right after it, so later
        // steps see the culture the test started with.
        CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
        string arabic = Theme(SystemLanguage.Arabic);
        CultureInfo.CurrentCulture = culture;

        // Each part is written in its English-device form; replacing the theme word gives the form
        // expected for the German and Arabic devices, so both must get the other theme in every
        // one of the five places.
        foreach (string part in new[] { "sprite MenuFonHippo", "[sound] MusicMenuHippo", "children [Level_1_Hippo]", "sprite HippoRecord", "Hippo(Clone) Hippofont" })
        {
            Assert.Contains(part, hippo);
            Assert.Contains(part.Replace("Hippo", "Peppa"), peppa);
            Assert.Contains(part.Replace("Hippo", "Peppa"), arabic);
        }
    }

    [Fact]
    public void SettingsSlidesTheLanguageTableInAndOutAndALanguageButtonPicksItForTheSpokenItemNames()
    {
        // Saving three launches makes the next playground entry the fourth, which is past the
        // launches that show the tutorial.
        Save("LaunchCount", 3);
        Start();
        // The first tap slides the table to x 0 and the second back to x 15; 2.5 seconds are
        // waited each time so the slide has ended before the position is read.
        Assert.Contains("LangMenu: position (0, 0, -0.1)", Run("wait 5", "tap SettingsBtn", "wait 2.5", "show LangMenu"));
        Assert.Contains("LangMenu: position (15, 0, -0.1)", Run("tap SettingsBtn", "wait 2.5", "show LangMenu"));

        // Tapping German while the table is open also closes it, as the x 15 check below shows.
        Run("tap SettingsBtn", "wait 2.5", "tap German", "wait 2.5");

        Assert.Equal((int)SystemLanguage.German, PlayerPrefs.GetInt("Language"));
        // The chosen language keeps its plain sprite while the other one switches to its _dark
        // sprite.
        Assert.Equal("German English_dark", Sprite("German") + " " + Sprite("English"));
        Assert.Contains("LangMenu: position (15, 0, -0.1)", Run("show LangMenu"));
        string fruit = PlaygroundTests.Item(Run("tap PlayBtn", "wait 4", "show ItemParent"), "fruit");
        // The dragged item's spoken name now comes from the German sounds folder instead of the
        // English one.
        Assert.Contains("[sound] Sounds/German/Fruits/", Run("drag " + fruit + " to BoxFruit", "wait 1"));
    }

    [Fact]
    public void ADeviceInALanguageWithoutSoundsPlaysWithEnglishNamesAndAnOfferedOneInItsOwn()
    {
        Save("LaunchCount", 3);
        // Japanese has no sounds, so the English button keeps its plain selected look and item
        // names fall back to English.
        Start(SystemLanguage.Japanese);
        Run("wait 5");
        Assert.Equal("English", Sprite("English"));
        string fruit = PlaygroundTests.Item(Run("tap PlayBtn", "wait 4", "show ItemParent"), "fruit");
        Assert.Contains("[sound] Sounds/English/Fruits/", Run("drag " + fruit + " to BoxFruit", "wait 1"));

        // A second start in the same test uses a language that is offered, and the game reports
        // that language as its own.
        Start(SystemLanguage.Spanish);
        Run("wait 1");
        Assert.Equal("Spanish", Languages.Instance.GetLanguageName());
    }

    [Fact]
    public void SoundAndMusicSwitchesShowTheirStateSilenceClicksAndMusicAndAreKeptAfterARestart()
    {
        Start();
        // Sounds is switched off first, so the music tap prints no click, and the menu music stops
        // with it.
        Run("wait 5", "tap sounds_btn");
        Assert.DoesNotContain("[sound]", Run("tap music_btn"));
        Assert.False(Find<AudioSource>("MusicSorce").isPlaying);

        Run("quit");
        Start();

        // After the restart both switches stay off: nothing sounds during the menu's first five
        // seconds, and both buttons show their _off sprites.
        Assert.DoesNotContain("[sound]", Run("wait 5"));
        Assert.Equal("sounds_btn_off music_btn_off", Sprite("sounds_btn") + " " + Sprite("music_btn"));
        // Turning music back on starts the menu music at once and gives the button its _on sprite.
        Assert.Contains("[sound] MusicMenuHippo", Run("tap music_btn"));
        Assert.Equal("music_btn_on", Sprite("music_btn"));
    }

    [Fact]
    public void DifficultyButtonsPickTheLevelWhichIsKeptAndThePlaygroundUsesItsGridGoalAndClock()
    {
        Save("LaunchCount", 3);
        Start();
        // Level_3 gives a 4 by 6 grid, a goal of 15 and a visible clock; Level_1 below gives 3 by
        // 4, a goal of 5 and no clock.
        Run("wait 5", "tap Level_3", "tap PlayBtn", "wait 2");
        PlaygroundController pc = PlaygroundController.Instance;
        Assert.Equal("4x6 15 True", pc.VerticalItemCount + "x" + pc.HorizontalItemCount + " " + pc.FruitsLeft.text + " " + pc.TimeGroup.activeSelf);

        Run("quit");
        Start();
        Run("wait 5");
        pc = PlaygroundController.Instance;
        Assert.Equal(3, pc.HardLevel);
        // After the restart the kept level shows as its button sitting at local x 0, along with
        // HardLevel 3.
        Assert.Equal(0, Find<Transform>("Level_3").localPosition.x);

        Run("tap Level_1", "tap PlayBtn", "wait 2");
        Assert.Equal("3x4 5 False", pc.VerticalItemCount + "x" + pc.HorizontalItemCount + " " + pc.FruitsLeft.text + " " + pc.TimeGroup.activeSelf);
    }

    [Fact]
    public void RadioButtonsShowOnOrOffWithTheirPressedLookAndAPressDraggedOffIsCancelled()
    {
        Start();
        Run("wait 5");
        // Touch runs one frame per phase, so each sprite check sees the look left by that single
        // touch.
        PlaygroundTests.Touch(TouchPhase.Began, "music_btn");
        Assert.Equal("music_btn_on_down", Sprite("music_btn"));
        // Ending the touch over another object cancels the press: the button returns to its plain
        // on look and music stays enabled.
        PlaygroundTests.Touch(TouchPhase.Ended, "SettingsBtn");
        Assert.Equal("music_btn_on", Sprite("music_btn"));
        Assert.True(AudioController.IsMusicEnabled());

        Run("tap music_btn");
        Assert.Equal("music_btn_off", Sprite("music_btn"));
        PlaygroundTests.Touch(TouchPhase.Began, "music_btn");
        Assert.Equal("music_btn_off_down", Sprite("music_btn"));
        // A Began on PlayBtn gives that button its own _down look.
        PlaygroundTests.Touch(TouchPhase.Began, "PlayBtn");
        Assert.Equal("PlayBtn_down", Sprite("PlayBtn"));
    }
}
