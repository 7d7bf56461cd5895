/*
 * Creates in code every object the game scripts reach and wires their fields. Build makes the
 * shared click clip, the managers and the camera, then runs BuildMenu, BuildPlayground and finally
 * BuildPrefabs, which keeps the item, copy, carrier, bird, arrow and score templates under an
 * inactive holder. Small helpers do the work: Obj parents and places, Spr adds a blank sprite
 * named after its object, and Box adds a collider of the same size, while Art and Clip make loose
 * sprites and silent clips. Creation order matters, both for waking and because Button reads
 * click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween.Path;

/// <summary>
/// Builds what the Unity scene and its prefabs hold: every object the scripts reach, with blank
/// placeholder art. Objects are named after the fields that hold them, so commands can find them.
/// The visible area is x -8.9..8.9, y -5..5 (orthographic size 5 on 1280x720); smaller z is nearer
/// the camera and is hit first.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every Button gets this clip. Build sets it before any button is made.
    /// </summary>
    static AudioClip click;

    public static void Build()
    {
        click = Clip("Click");
        Font peppaFont = new Font("Peppafont");
        Font hippoFont = new Font("Hippofont");

        // GameManager first: creation order is wake and Start order, and its Start hides the screens.
        GameObject gm = Obj("GameManager", null, 0, 0, 0);
        GameManager game = gm.AddComponent<GameManager>();
        // At z -9 the black overlay is nearer than anything else, and its 18 x 10 collider covers
        // the whole 17.8 x 10 view, so while it is active it takes every tap.
        GameObject fade = Obj("fadeScreen", gm, 0, 0, -9);
        Spr(fade, 18, 10).color = new Color(0, 0, 0, 1);
        fade.AddComponent<FadeScript>();
        Box(fade, 18, 10);
        game.fadeScreen = fade;
        game.peppaAudioSource = Source("peppaAudioSource", gm);
        game.dadAudioSource = Source("dadAudioSource", gm);
        game.georgeAudioSource = Source("georgeAudioSource", gm);

        // At z -10 the camera is in front of every object; the nearest is the overlay at -9.
        Camera cam = Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 5;

        // -1 sets every bit of the mask, so no layer is left out.
        Obj("InputManager", null, 0, 0, 0).AddComponent<InputManager>().touchInputMask = -1;
        Obj("Languages", null, 0, 0, 0).AddComponent<Languages>();
        Obj("LanguageAudio", null, 0, 0, 0).AddComponent<LanguageAudio>();
        Obj("AdmobManager", null, 0, 0, 0).AddComponent<AdmobManager>();
        ManagerGoogle google = Obj("ManagerGoogle", null, 0, 0, 0).AddComponent<ManagerGoogle>();
        RateMeDialog rate = Obj("RateMeDialog", null, 0, 0, 0).AddComponent<RateMeDialog>();
        rate.package_name = "com.example.garden";
        Obj("Splash", null, 0, 0, 0).AddComponent<SplashController>();

        // The menu gets the Google manager and the rate dialog so it can hand them the purchase
        // button and the dialog it builds.
        BuildMenu(google, rate, peppaFont, hippoFont);
        BuildPlayground(peppaFont, hippoFont);
    }

    static void BuildMenu(ManagerGoogle google, RateMeDialog rate, Font peppaFont, Font hippoFont)
    {
        GameObject menu = Obj("Menu", null, 0, 0, 0);
        MenuController mc = menu.AddComponent<MenuController>();
        mc.Peppafont = peppaFont;
        mc.Hippofont = hippoFont;
        // At z 5 the menu background lies behind everything. The two theme backgrounds are loose
        // sprites, not objects.
        mc.MenuFon = Spr(Obj("MenuFon", menu, 0, 0, 5), 18, 10);
        mc.MenuFonHippo = Art("MenuFonHippo", 18, 10);
        mc.MenuFonPeppa = Art("MenuFonPeppa", 18, 10);
        mc.MusicSorce = Source("MusicSorce", menu);
        mc.MusicMenuHippo = Clip("MusicMenuHippo", 1);
        mc.MusicMenuPeppa = Clip("MusicMenuPeppa", 1);
        // Menu clouds sit at z 3 and, unlike the playground's, get no levitate script.
        mc.Clouds.Add(Cloud("Cloud1", menu, -4, 3.2f, false));
        mc.Clouds.Add(Cloud("Cloud2", menu, 3, 3.5f, false));

        mc.Pumpkin = Obj("Pumpkin", menu, -6.2f, -3.3f, 1);
        // With alpha 0 the pumpkin starts invisible.
        Spr(mc.Pumpkin, 2.5f, 2.5f, 0);
        Anim(mc.Pumpkin).enabled = false;

        // Hidden start state: Release and ShowPlayBtn move it from here.
        mc.PlayBtn = Button("PlayBtn", menu, -2.78f, -1.03f, 0, ButtonController.Button.Play, 2, 2).gameObject;
        mc.PlayBtn.transform.localScale = Vector3.zero;
        Anim(mc.PlayBtn).enabled = false;

        Button("SettingsBtn", menu, -7.8f, 4.2f, 0, ButtonController.Button.Settings);
        // MoveBtns bounces these in local y, so each sits at local 0 in a slot.
        mc.sounds_btn = Button("sounds_btn", Obj("SoundsSlot", menu, -6.3f, 4.2f, 0), 0, 0, 0, ButtonController.Button.Sounds, 1.2f, 1.2f, true);
        mc.music_btn = Button("music_btn", Obj("MusicSlot", menu, -4.8f, 4.2f, 0), 0, 0, 0, ButtonController.Button.Music, 1.2f, 1.2f, true);
        Button("RateBtn", menu, 4.8f, 4.2f, 0, ButtonController.Button.Rate);
        Button("OtherGamesBtn", menu, 6.3f, 4.2f, 0, ButtonController.Button.OtherGames);
        Button("HelpBtn", menu, 7.8f, 4.2f, 0, ButtonController.Button.HelpButton);

        // Scaled up by ShowPurchBtn: PurchaceBtn to 0.6, the theme's NoAds button to 0.7.
        mc.PurchaceBtn = Button("PurchaceBtn", menu, 7.8f, -4.2f, 0, ButtonController.Button.Purchase, 2, 2).gameObject;
        mc.NoAdsHippo = Button("NoAdsHippo", menu, 5.9f, -4.2f, 0, ButtonController.Button.NoAds, 2, 2).gameObject;
        mc.NoAdsPeppa = Button("NoAdsPeppa", menu, 5.9f, -4.2f, 0, ButtonController.Button.NoAds, 2, 2).gameObject;
        mc.PurchaceBtn.transform.localScale = Vector3.zero;
        mc.NoAdsHippo.transform.localScale = Vector3.zero;
        mc.NoAdsPeppa.transform.localScale = Vector3.zero;
        // The Google manager gets the same object that the menu scales up.
        google.purchase_btn = mc.PurchaceBtn;

        // Each level button slides in its own slot: local x 3.29 off screen, 0.8 aside, 0 chosen.
        ButtonController.Button[] levelTypes = { ButtonController.Button.SetLevelEasy, ButtonController.Button.SetLevelMedium, ButtonController.Button.SetLevelHard };
        GameObject[] levels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The slots sit at x 6 and y 1.5, 0 and -1.5. The local x of 3.29 puts each button at
            // world x 9.29, just past the right edge at 8.9.
            levels[i] = Button("Level_" + (i + 1), Obj("LevelSlot" + (i + 1), menu, 6f, 1.5f - 1.5f * i, 0), 3.29f, 0, 0, levelTypes[i], 1.4f, 1.2f).gameObject;
        }
        mc.Level_1 = levels[0];
        mc.Level_2 = levels[1];
        mc.Level_3 = levels[2];
        // LevelSprites 0-2 are the Peppa theme's, 3-5 the Hippo theme's.
        foreach (string theme in new[] { "Peppa", "Hippo" })
        {
            for (int i = 0; i < 3; i++)
            {
                // Each theme sprite is a child at z -0.05, just in front of its button, and is
                // named like Level_1_Peppa. Peppa is built first, which gives the 0-2 / 3-5 split.
                GameObject look = Obj(levels[i].name + "_" + theme, levels[i], 0, 0, -0.05f);
                Spr(look, 1.4f, 1.2f);
                mc.LevelSprites.Add(look);
            }
        }

        // The language table waits off screen; ShowLangMenu brings it to x 0 and fades it in.
        mc.LangMenu = Obj("LangMenu", menu, -20, 0, 0);
        Spr(Obj("LangTable", mc.LangMenu, 0, 2.3f, 0), 11, 1.6f, 0);
        // The buttons land at local x -4, -2, 0, 2 and 4 on the 11-wide table, which spans
        // -5.5..5.5. With the menu at x -20 they sit at world -24..-16, and each is named after
        // its language so tap can find it.
        string[] languages = { "English", "Russian", "German", "French", "Spanish" };
        for (int i = 0; i < languages.Length; i++)
        {
            GameObject button = Obj(languages[i], mc.LangMenu, -4 + 2 * i, 2.3f, -0.5f);
            LangScr lang = button.AddComponent<LangScr>();
            lang.CleanSprite = Art(languages[i], 1.6f, 1);
            lang.DarckSprite = Art(languages[i] + "_dark", 1.6f, 1);
            // The button starts on its dark sprite, with alpha 0.
            Spr(button, 1.6f, 1, 0).sprite = lang.DarckSprite;
            Box(button, 1.6f, 1);
            mc.LangBtns.Add(lang);
        }

        // The rate dialog is modal: like the fade overlay, it swallows taps over the whole screen.
        GameObject dialog = Obj("dialog", menu, 0, 0, -2);
        // At z -2 the dialog is nearer than the menu buttons at z 0, so its collider is hit before
        // them.
        Spr(dialog, 8, 5);
        dialog.AddComponent<FadeScript>();
        Box(dialog, 18, 10);
        mc.RateScreenText = Txt("RateScreenText", dialog, 0, 1, -0.1f, "Do you like the game? Please rate it!");
        GameObject rateNow = Button("RateNow", dialog, -1.5f, -2.2f, -0.1f, ButtonController.Button.RateNow, 2.4f, 1).gameObject;
        GameObject rateLater = Button("RateLater", dialog, 1.5f, -2.2f, -0.1f, ButtonController.Button.RateLater, 2.4f, 1).gameObject;
        mc.RateNowText = Txt("RateNowText", rateNow, 0, 0, -0.05f, "Rate now");
        mc.RateLaterText = Txt("RateLaterText", rateLater, 0, 0, -0.05f, "Later");
        // RateMeDialog gets this menu child as its dialog.
        rate.dialog = dialog;
    }

    static void BuildPlayground(Font peppaFont, Font hippoFont)
    {
        GameObject pg = Obj("Playground", null, 0, 0, 0);
        PlaygroundController pc = pg.AddComponent<PlaygroundController>();
        pc.ItemsPerMinute = 6;
        pc.BadGrassCount4Level = 2;
        pc.Peppafont = peppaFont;
        pc.Hippofont = hippoFont;

        // Sprite names match the sound files Resources/Sounds/<Language>/Fruits/<name>.wav.
        foreach (string name in new[] { "Apple", "Banana", "Cherry", "Grapes", "Pear", "Strawberry" })
        {
            pc.FruitsAll.Add(Art(name));
        }
        foreach (string name in new[] { "Carrot", "Tomato", "Cucumber", "Potato", "Pepper" })
        {
            pc.VegsAll.Add(Art(name));
        }
        pc.GoodSound.AddRange(new[] { "WellDone", "Great", "Super" });
        pc.Grass = Art("Grass");

        pc.MusicSorce = Source("MusicSorce", pg);
        pc.StreamSorce = Source("StreamSorce", pg);
        pc.VoiceSorce = Source("VoiceSorce", pg);
        // Music clips last 1 second and voice clips 0.5; the rest keep Clip's 0.3.
        pc.PlaygroundFon = Clip("PlaygroundFon", 1);
        pc.WrongItem = Clip("WrongItem");
        pc.Chewing = Clip("Chewing");
        pc.WinningPeppa = Clip("WinningPeppa");
        pc.WinningHippo = Clip("WinningHippo");
        pc.FruitFall = Clip("FruitFall");
        pc.BirdSound = Clip("BirdSound");
        pc.PeppaLaght = Clip("PeppaLaght", 0.5f);
        pc.DadWellDone = Clip("DadWellDone", 0.5f);
        pc.MomWelDone = Clip("MomWelDone", 0.5f);
        pc.WellDonePeppa = Clip("WellDonePeppa", 0.5f);

        pc.HippoRecord = Art("HippoRecord", 9, 7);
        pc.PeppaRecord = Art("PeppaRecord", 9, 7);
        pc.HippoHightScore = Art("HippoHightScore", 2, 1);
        pc.PeppaHightScore = Art("PeppaHightScore", 2, 1);
        pc.HippoStar = Art("HippoStar", 2, 2);
        pc.PeppaStar = Art("PeppaStar", 2, 2);
        pc.HippoWellDone = Art("HippoWellDone", 4, 1.5f);
        pc.PeppaWellDone = Art("PeppaWellDone", 4, 1.5f);

        pc.ItemParent = Obj("ItemParent", pg, 0, 0, 0);
        // Score pop-ups are parented here and scaled to 120, so they come out 1.2 units wide.
        pc.CanvasGui = Obj("CanvasGui", pg, 0, 0, -2);
        pc.CanvasGui.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        pc.Clouds.Add(Cloud("Cloud1", pg, -5, 3.3f, true));
        pc.Clouds.Add(Cloud("Cloud2", pg, 1, 3.6f, true));
        pc.Clouds.Add(Cloud("Cloud3", pg, 6, 3.1f, true));

        // The boxes rest at x -6.07..-6.79; the grid of items lies right of x -2.8.
        pc.BoxFruit = Crate("BoxFruit", pg, -6.07f, 1.3f, -0.4f, PlaygroundController.ItemTypes.fruit);
        pc.BoxVeg = Crate("BoxVeg", pg, -6.43f, -0.96f, -0.5f, PlaygroundController.ItemTypes.veg);
        pc.BoxBad = Crate("BoxBad", pg, -6.79f, -3.37f, -0.6f, PlaygroundController.ItemTypes.bad);

        // Top bar.
        pc.Basket = Obj("Basket", pg, -7.8f, 4.2f, -1).AddComponent<Image>();
        pc.FruitsLeft = Txt("FruitsLeft", pg, -6.6f, 4.2f, -1, "0");
        pc.FruitsLeftAnim = Anim(pc.FruitsLeft.gameObject);
        pc.ItemsLeft = Txt("ItemsLeft", pg, -5.5f, 4.2f, -1, "");
        pc.TimeGroup = Obj("TimeGroup", pg, 0, 4.3f, -1);
        pc.TimeSlide = Obj("TimeSlide", pc.TimeGroup, -0.5f, 0, 0).AddComponent<Slider>();
        pc.TimeText = Txt("TimeText", pc.TimeGroup, 2.3f, 0, 0, "");
        pc.ScoreTex = Txt("ScoreTex", pg, 4.2f, 4.3f, -1, "Score");
        pc.ScoreText = Txt("ScoreText", pg, 5.6f, 4.3f, -1, "0");

        // Both pause buttons are Pause buttons: the code's Resume does nothing.
        ButtonController pause = Button("PauseBtn", pg, 8.1f, 4.3f, -4, ButtonController.Button.Pause);
        ButtonController pausePlay = Button("PauseBtnPlay", pg, 8.1f, 4.3f, -4, ButtonController.Button.Pause);
        pc.PauseBtn = pause.gameObject;
        pc.PauseBtnPlay = pausePlay.gameObject;
        pc.PauseSprite = pause.sprites[0];
        pc.PlaySprite = pausePlay.sprites[0];

        // The overlay is transparent and inactive. At z -3 it lies behind the pause buttons at -4
        // and the score table at -3.5.
        pc.FadePause = Obj("FadePause", pg, 0, 0, -3);
        Spr(pc.FadePause, 18, 10, 0).color = new Color(0, 0, 0, 0);
        pc.FadePause.SetActive(false);

        // Off screen on the left; a pause slides it 8 units right, over the overlay.
        pc.PauseBuffer = Obj("PauseBuffer", pg, 0, 0, 0);
        // An 8-unit slide brings x -12 to -4, on screen. At z -4 the buttons are nearer than the
        // overlay at -3.
        pc.sounds_btn = Button("sounds_btn", pc.PauseBuffer, -12, 1.5f, -4, ButtonController.Button.Sounds, 1.4f, 1.4f, true);
        pc.music_btn = Button("music_btn", pc.PauseBuffer, -12, -0.3f, -4, ButtonController.Button.Music, 1.4f, 1.4f, true);

        // The score table waits below the screen and rises to y 0 on game over; then MenuBtn and
        // ReplayBtn slide out to the screen's sides.
        pc.TableRec = Obj("TableRec", pg, 0, -11, -3.5f);
        pc.BackRecordTbl = Spr(pc.TableRec, 9, 7);
        pc.CurScore = Txt("CurScore", pc.TableRec, 0, 2.2f, -0.1f, "0");
        Text[] highs = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // The rows sit at y 1.2, 0.5, -0.2, -0.9 and -1.6, under the current score at 2.2.
            highs[i] = Txt("HighScore" + (i + 1), pc.TableRec, 0, 1.2f - 0.7f * i, -0.1f, "0");
        }
        pc.HighScore1 = highs[0];
        pc.HighScore2 = highs[1];
        pc.HighScore3 = highs[2];
        pc.HighScore4 = highs[3];
        pc.HighScore5 = highs[4];
        pc.HighscoreLabel = Obj("HighscoreLabel", pc.TableRec, 2.8f, 2.2f, -0.1f);
        // The label starts at zero scale and inactive, so show does not list it among the table's
        // children.
        pc.NewHighScore = Spr(pc.HighscoreLabel, 2, 1);
        pc.HighscoreLabel.transform.localScale = Vector3.zero;
        pc.HighscoreLabel.SetActive(false);
        pc.ScoreStars = Particles("ScoreStars", pc.TableRec, 0, 2.2f, -0.2f);
        // ScoreStars is the only particle object that also gets a Renderer.
        pc.ScoreStars.gameObject.AddComponent<Renderer>();
        pc.MenuBtn = Button("MenuBtn", pc.TableRec, -1.2f, -2.7f, -0.2f, ButtonController.Button.Menu, 1.6f, 1.6f).gameObject;
        pc.ReplayBtn = Button("ReplayBtn", pc.TableRec, 1.2f, -2.7f, -0.2f, ButtonController.Button.Restart, 1.6f, 1.6f).gameObject;

        // Well-done screens: WellDone ends the tutorial, WellDoneNew a level.
        pc.WellDone = Obj("WellDone", pg, 1, 0.5f, -2.5f);
        Spr(pc.WellDone, 8, 6);
        GameObject finishTutorial = Obj("FinishTutorial", pc.WellDone, 0.5f, -1.5f, -0.1f);
        Spr(finishTutorial, 3, 1.5f);
        finishTutorial.AddComponent<FinishTutorial>();
        Box(finishTutorial, 3, 1.5f);
        pc.WellDone.SetActive(false);

        pc.WellDoneNew = Obj("WellDoneNew", pg, 1, 0.5f, -2.5f);
        Spr(pc.WellDoneNew, 8, 6);
        pc.WelldoneStar = Spr(Obj("WelldoneStar", pc.WellDoneNew, -2.5f, 1.5f, -0.1f), 2, 2);
        pc.WelldoneText = Spr(Obj("WelldoneText", pc.WellDoneNew, 0.5f, 1.5f, -0.1f), 4, 1.5f);
        pc.WellDoneText = Txt("WellDoneText", pc.WellDoneNew, 0.5f, 0.2f, -0.1f, "");
        GameObject finish = Obj("Finish", pc.WellDoneNew, 0.5f, -1.5f, -0.1f);
        Spr(finish, 3, 1.5f);
        finish.AddComponent<Finish>();
        Box(finish, 3, 1.5f);
        pc.WellDoneNew.SetActive(false);

        // The stars sit at z -2.7, just in front of the well-done panels at -2.5.
        pc.Stars = Particles("Stars", pg, 0, 1, -2.7f);

        // The duck walks along the bottom behind the items; its tap lets the touch through.
        GameObject duckObj = Obj("Duck", pg, -8, -4.5f, 0.5f);
        // The sprite faces left: x scale -StepScale makes it face the way it walks.
        duckObj.transform.localScale = new Vector3(-1, 1, 1);
        Spr(duckObj, 1, 0.8f);
        DuckScript duck = duckObj.AddComponent<DuckScript>();
        duck.Feather = Particles("Feather", duckObj, 0, 0.3f, -0.1f);
        duck.duck = Clip("Duck");
        duck.DuckSpeed = 1;
        duck.StepScale = 1;
        Box(duckObj, 1, 0.8f);

        BuildPrefabs(pc);
    }

    /// <summary>Prefabs: an inactive holder keeps them out of play; Instantiate copies them.</summary>
    static void BuildPrefabs(PlaygroundController pc)
    {
        GameObject prefabs = Obj("Prefabs", null, 0, 0, 0);
        prefabs.SetActive(false);

        // The Item template has a 1 x 1 collider, an audio source, leafs and dots particles, a
        // Fruit child and a Plant child. Only dots is stored on ItemRef.
        GameObject item = Obj("Item", prefabs, 0, 0, 0);
        ItemRef itemRef = item.AddComponent<ItemRef>();
        Box(item, 1, 1);
        item.AddComponent<AudioSource>();
        Particles("leafs", item, 0, 0, -0.1f);
        itemRef.dots = Particles("dots", item, 0, 0.3f, -0.1f);
        GameObject fruit = Obj("Fruit", item, 0, 0, -0.05f);
        // The fruit starts at zero scale and fully transparent, with its animator off. Its Eating
        // animation carries an Eated event.
        fruit.transform.localScale = Vector3.zero;
        fruit.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Animator fruitAnim = Anim(fruit);
        fruitAnim.enabled = false;
        fruitAnim.AddEvent("Eating", "Eated", 2);
        fruit.AddComponent<FruitToParentScr>();
        GameObject plant = Obj("Plant", item, 0, 0, 0);
        Spr(plant, 1, 1);
        Animator plantAnim = Anim(plant);
        // Every bite animation carries a Chewing event.
        foreach (string bite in new[] { "BiteRight", "BiteLeft", "BiteUp", "BiteDown" })
        {
            plantAnim.AddEvent(bite, "Chewing", 0.5f);
        }
        plant.AddComponent<PlantToParentScr>();
        pc.ItemPref = item;

        // The Copy template at z -0.7 is nearer than every crate. Its renderer has no sprite.
        GameObject copy = Obj("Copy", prefabs, 0, 0, -0.7f);
        copy.AddComponent<SpriteRenderer>();
        copy.AddComponent<CopyRef>();
        pc.CopyPref = copy;

        // Both themes list their carriers in the same order: main character, dad, brother. An
        // index therefore means the same role in either list, and the Hippo uses the Peppa
        // character type.
        pc.HippoPrefabs.Add(Carrier("Hippo", prefabs, CharactersAnimatorController.Character.Peppa));
        pc.HippoPrefabs.Add(Carrier("HippoDad", prefabs, CharactersAnimatorController.Character.Dad));
        pc.HippoPrefabs.Add(Carrier("HippoBrother", prefabs, CharactersAnimatorController.Character.George));
        pc.PeppaPrefabs.Add(Carrier("Peppa", prefabs, CharactersAnimatorController.Character.Peppa));
        pc.PeppaPrefabs.Add(Carrier("Dad", prefabs, CharactersAnimatorController.Character.Dad));
        pc.PeppaPrefabs.Add(Carrier("George", prefabs, CharactersAnimatorController.Character.George));

        // Path points are relative to the bird's start; each point takes two seconds.
        pc.BirdsPref.Add(Bird("Bird1", prefabs, -10, 3.6f, 2, 7, -0.5f, 14, 0.3f, 21, 0));
        pc.BirdsPref.Add(Bird("Bird2", prefabs, 10, 2.7f, 2.2f, -7, 0.5f, -14, -0.3f, -21, 0));

        // At z -0.8 the arrow is nearer still than Copy.
        pc.ArrowPref = Obj("Arrow", prefabs, 0, 0, -0.8f);
        Spr(pc.ArrowPref, 1.5f, 0.8f);

        pc.ScoreAdder = Obj("ScoreAdder", prefabs, 0, 0, -2);
        pc.ScoreAdder.transform.localScale = Vector3.zero;
        // The pop-up's text is an empty child named Text under a zero-scale root.
        Txt("Text", pc.ScoreAdder, 0, 0, 0, "");
    }

    static GameObject Carrier(string name, GameObject parent, CharactersAnimatorController.Character type)
    {
        // Carriers wait at x 12, right of the view. Every body child is named PeppaBody whatever
        // the theme.
        GameObject root = Obj(name, parent, 12, 0, 0);
        GameObject body = Obj("PeppaBody", root, 0, 0, 0);
        // Spr first gives a sprite named PeppaBody, which is then replaced by one named after the
        // carrier, such as DadBody.
        Spr(body, 1.2f, 2).sprite = Art(name + "Body", 1.2f, 2);
        Animator anim = Anim(body);
        anim.AddEvent("Go", "randomObligatoryAction", 0.5f);
        anim.AddEvent("isStand", "randomAction", 1);
        anim.AddEvent("isLaughing", "laughter", 0.5f);
        anim.AddEvent("isGrunting", "grunt", 0.5f);
        anim.AddEvent("thisWay", "peppaThisWay", 0.5f);
        CharactersAnimatorController character = body.AddComponent<CharactersAnimatorController>();
        character.characterType = type;
        // The clips are named after the carrier, such as GeorgeLaughter, and last 0.5 seconds.
        character.laughterAudioclip = Clip(name + "Laughter", 0.5f);
        character.gruntingAudioclip = Clip(name + "Grunting", 0.5f);
        character.thisWayAudioclip = Clip(name + "ThisWay", 0.5f);
        return root;
    }

    static GameObject Bird(string name, GameObject parent, float x, float y, float z, params float[] path)
    {
        GameObject bird = Obj(name, parent, x, y, z);
        Spr(bird, 1, 0.6f);
        // Path values come in x, y pairs after a first point at the start. Six values give four
        // points: (0, 0), then (path[0], path[1]), and so on. An odd last value is dropped by the
        // integer division.
        Vector3[] points = new Vector3[path.Length / 2 + 1];
        points[0] = Vector3.zero;
        for (int i = 1; i < points.Length; i++)
        {
            points[i] = new Vector3(path[2 * i - 2], path[2 * i - 1], 0);
        }
        bird.AddComponent<HOPath>().points = points;
        bird.AddComponent<BirgScript>().Feather = Particles("Feather", bird, 0, 0, -0.1f);
        Box(bird, 1, 0.6f);
        Anim(bird);
        return bird;
    }

    static GameObject Crate(string name, GameObject parent, float x, float y, float z, PlaygroundController.ItemTypes type)
    {
        GameObject box = Obj(name, parent, x, y, z);
        // The crate sprite starts at alpha 0, and BoxRef.Type records the crate's item type.
        Spr(box, 2, 2, 0);
        Anim(box);
        box.AddComponent<BoxRef>().Type = type;
        Box(box, 2, 2);
        return box;
    }

    static GameObject Cloud(string name, GameObject parent, float x, float y, bool wobble)
    {
        GameObject cloud = Obj(name, parent, x, y, 3);
        Spr(cloud, 2.5f, 1.2f);
        if (wobble)
        {
            cloud.AddComponent<CloudLevitateScr>();
        }
        return cloud;
    }

    /// <summary>A button with up/down sprites (and off-state ones for a radio button) and a collider.</summary>
    static ButtonController Button(string name, GameObject parent, float x, float y, float z, ButtonController.Button type, float w = 1.2f, float h = 1.2f, bool radio = false)
    {
        GameObject obj = Obj(name, parent, x, y, z);
        Spr(obj, w, h);
        ButtonController button = obj.AddComponent<ButtonController>();
        button.type = type;
        button.radio = radio;
        button.click_sound = click;
        // Radio buttons get on, on-pressed, off and off-pressed sprites at 0-3, and other buttons
        // get up and down at 0-1. The sprites are named after the button, such as
        // sounds_btn_on_down, and the renderer starts on index 0.
        button.sprites = radio
            ? new[] { Art(name + "_on", w, h), Art(name + "_on_down", w, h), Art(name + "_off", w, h), Art(name + "_off_down", w, h) }
            : new[] { Art(name + "_up", w, h), Art(name + "_down", w, h) };
        obj.GetComponent<SpriteRenderer>().sprite = button.sprites[0];
        // The collider has no offset, so Find taps the button's position.
        Box(obj, w, h);
        return button;
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            // The parent is set before the position, so x, y and z are local to the parent.
            obj.transform.parent = parent.transform;
        }
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    static Sprite Art(string name, float w = 1, float h = 1)
    {
        // Each call makes a new sprite, so two calls with one name give two separate sprites.
        return new Sprite(name, new Vector2(w, h));
    }

    static SpriteRenderer Spr(GameObject obj, float w, float h, float alpha = 1)
    {
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        // The sprite is named after the object and sized w by h, tinted white with the given
        // alpha.
        renderer.sprite = Art(obj.name, w, h);
        renderer.color = new Color(1, 1, 1, alpha);
        return renderer;
    }

    static BoxCollider2D Box(GameObject obj, float w, float h)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    static Animator Anim(GameObject obj)
    {
        return obj.AddComponent<Animator>();
    }

    static ParticleSystem Particles(string name, GameObject parent, float x, float y, float z)
    {
        // Each particle system gets its own child object, so show can list it by name.
        return Obj(name, parent, x, y, z).AddComponent<ParticleSystem>();
    }

    static Text Txt(string name, GameObject parent, float x, float y, float z, string text)
    {
        Text label = Obj(name, parent, x, y, z).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static AudioSource Source(string name, GameObject parent)
    {
        return Obj(name, parent, 0, 0, 0).AddComponent<AudioSource>();
    }

    static AudioClip Clip(string name, float seconds = 0.3f)
    {
        // These are silent mono clips at 8000 samples a second: 0.3 seconds gives 2400 samples,
        // truncated toward zero.
        return AudioClip.Create(name, (int)(8000 * seconds), 1, 8000, false);
    }
}
