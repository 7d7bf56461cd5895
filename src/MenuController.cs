/*
 * Runs the main menu screen. Init picks the Peppa or Hippo background, level sprites, fonts,
 * no-ads button and music using GameManager.IsPeppaTime. It also sets PlaygroundController's grid
 * and difficulty from PlayerPrefs, then starts a chain of DOTween animations: the pumpkin fades
 * in, then the play button, the three level buttons and the purchase buttons appear. Process
 * subtracts Time.deltaTime, so it expects a per-frame call; it bounces the sound and music buttons
 * every five seconds and moves the clouds. Release kills all tweens and puts every animated
 * element back in its hidden starting state, so the next Init can run the same chain again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuController : BaseController
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened menu.
    /// </summary>
    public static MenuController Instance;

    public ButtonController sounds_btn, music_btn;
    public List<LangScr> LangBtns = new List<LangScr>();
    /// <summary>
    /// Init replaces the serialized NoAdsBtn with NoAdsPeppa or NoAdsHippo, so the value set in the
    /// Inspector is never used.
    /// </summary>
    public GameObject Pumpkin, PlayBtn, PurchaceBtn, NoAdsBtn, NoAdsHippo, NoAdsPeppa,LangMenu;
    /// <summary>
    /// True while the language table is sliding in or out; cleared when the tween completes or by
    /// Release.
    /// </summary>
    public bool MoovingTable;
    public AudioSource MusicSorce;
    public AudioClip MusicMenuHippo, MusicMenuPeppa;
    public GameObject Level_1, Level_2, Level_3;
    /// <summary>
    /// Set only at the end of ShowPlayBtn's animation chain; once true, later Init calls apply the
    /// difficulty and show the purchase buttons without waiting for that chain.
    /// </summary>
    public bool firstInit;
    public List<GameObject> Clouds = new List<GameObject>();
    public List<GameObject> LevelSprites = new List<GameObject>();
    public SpriteRenderer MenuFon, LevelEasy, LevelMedium, LevelHard;
    public Sprite MenuFonHippo, MenuFonPeppa;

    public Text RateScreenText, RateNowText, RateLaterText;
    public Font Peppafont, Hippofont;

    /// <summary>
    /// Seconds left before the next button bounce; Process counts down and MoveBtns resets the
    /// value to 5.
    /// </summary>
    float timerBtns = 5;

    private void Awake()
    {
        Instance = this;
    }

    public override void Init()
    {
        sounds_btn.Init();
        music_btn.Init();
        InitLangMenu();
        // LevelSprites needs at least six entries: indices 0-2 belong to the Peppa theme and 3-5
        // to the Hippo theme, and the other theme's three are hidden.
        if (GameManager.Instance.IsPeppaTime())
        {
            MenuFon.sprite = MenuFonPeppa;
            LevelSprites[0].SetActive(true);
            LevelSprites[1].SetActive(true);
            LevelSprites[2].SetActive(true);
            LevelSprites[3].SetActive(false);
            LevelSprites[4].SetActive(false);
            LevelSprites[5].SetActive(false);
            NoAdsBtn = NoAdsPeppa;
            
            RateScreenText.font = Peppafont;
            RateNowText.font = Peppafont;
            RateLaterText.font = Peppafont;
            AudioController.PlayMusic(MusicSorce, MusicMenuPeppa, true);
        }
        else
        {
            MenuFon.sprite = MenuFonHippo;
            LevelSprites[3].SetActive(true);
            LevelSprites[4].SetActive(true);
            LevelSprites[5].SetActive(true);
            LevelSprites[0].SetActive(false);
            LevelSprites[1].SetActive(false);
            LevelSprites[2].SetActive(false);
            NoAdsBtn = NoAdsHippo;

            RateScreenText.font = Hippofont;
            RateNowText.font = Hippofont;
            RateLaterText.font = Hippofont;
            AudioController.PlayMusic(MusicSorce, MusicMenuHippo, true);
        }
        PlaygroundController.Instance.CloudSpeed = 0.4f;
        PlaygroundController.Instance.VerticalItemCount = 3;
        PlaygroundController.Instance.HorizontalItemCount = 4;
        PlaygroundController.Instance.Scale4Item = 1.6f;

        // GetInt returns 0 when the key is missing, and that case becomes 1 (easy); stored values
        // outside 1-3 match none of the setters below.
        PlaygroundController.Instance.HardLevel = PlayerPrefs.GetInt("HardLevel");
        if(PlaygroundController.Instance.HardLevel == 0)
        {
            PlaygroundController.Instance.HardLevel = 1;
        }


        if (firstInit)
            {
                if (PlaygroundController.Instance.HardLevel == 1)
                {
                    PlaygroundController.Instance.SetLevelEasy();
                }
                else if(PlaygroundController.Instance.HardLevel == 2)
                {
                    PlaygroundController.Instance.SetLevelMedium();
                }
                else if (PlaygroundController.Instance.HardLevel == 3)
                {
                    PlaygroundController.Instance.SetLevelHard();
                }
                ShowPurchBtn();
            }
        PlaygroundController.Instance.BadGrassCount4Level = 2;
        // The rating prompt appears only from the fifth launch on, for example at LaunchCount 5,
        // but not at 4.
        if(GameManager.Instance.LaunchCount > 4)
        {
            RateMeDialog.Instance.AskRate();
        }
        PlaygroundController.Instance.BirdFly();

        // The animator starts and the play button comes in only after the one-second fade-in completes.
        Pumpkin.GetComponent<SpriteRenderer>().DOFade(1, 1).OnComplete(()=> { Pumpkin.GetComponent<Animator>().enabled = true; ShowPlayBtn(); });
    }

    public void InitLangMenu()
    {
        string curlang = Languages.Instance.GetLanguageName();
        print("CURLANG = " + curlang);
        for (int i=0; i< LangBtns.Count; i++)
        {
            // A language button is highlighted when the name of its CleanSprite asset matches the
            // current language name.
            if(curlang == LangBtns[i].CleanSprite.name)
            {
                LangBtns[i].SetGoodSprite();
            }
            else
            {
                LangBtns[i].SetDarckSprite();
            }
        }
    }


    public void ShowPlayBtn()
    {
        // The scale-up starts when the 1.1 s move starts. After the 1.3 s scale ends, the animator
        // is enabled and the level buttons slide in one after another, 0.4 s each. Only after the
        // third button arrives are the difficulty and firstInit set.
        PlayBtn.transform.DOLocalMoveY(0, 1.1f).OnStart(() => {  PlayBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 1.3f)
            .OnComplete(() => { PlayBtn.GetComponent<Animator>().enabled = true;
                Level_1.transform.DOLocalMoveX(0, .4f).SetEase(Ease.OutBounce).OnComplete(() => {
                    Level_2.transform.DOLocalMoveX(0, .4f).SetEase(Ease.OutBounce).OnComplete(() => {
                        Level_3.transform.DOLocalMoveX(0, .4f).SetEase(Ease.OutBounce).OnComplete(() => {
                            if (PlaygroundController.Instance.HardLevel == 1)
                            {
                                PlaygroundController.Instance.SetLevelEasy();
                            }
                            else if (PlaygroundController.Instance.HardLevel == 2)
                            {
                                PlaygroundController.Instance.SetLevelMedium();
                            }
                            else if (PlaygroundController.Instance.HardLevel == 3)
                            {
                                PlaygroundController.Instance.SetLevelHard();
                            }
                            firstInit = true;
                            ShowPurchBtn();
                        });
                    });
                });
            }); });
    }

    public void ShowPurchBtn()
    {
        // The no-ads button starts growing only after the purchase button finishes, so both are
        // full size after about 1 s.
        PurchaceBtn.transform.DOScale(new Vector3(0.6f, 0.6f, 1), 0.5f).OnComplete(() => { NoAdsBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.5f); });
    }


    public void ShowLangMenu()
    {
        // The table starts off-screen at x = -15 and bounces to 0 over 2 s, while its sprites fade
        // in.
        LangMenu.transform.position = new Vector3(-15f, 0f, -.1f);
        MoovingTable = true;
        LangMenu.transform.DOMoveX(0, 2).SetEase(Ease.OutBounce).OnStart(() => { foreach (SpriteRenderer sr in LangMenu.GetComponentsInChildren<SpriteRenderer>()) {
                sr.DOFade(1, 1.5f).SetEase(Ease.InOutBack);
            } })
            .OnComplete(() =>
        {
            MoovingTable = false;
        });
        
    }

    public void HideLangTable()
    {
        MoovingTable = true;
        // The sprites fade out only after the slide to x = 15 ends. MoovingTable is cleared right
        // away, before the 1 s fades finish.
        LangMenu.transform.DOMoveX(15, 1).OnComplete(() => {
            foreach (SpriteRenderer sr in LangMenu.GetComponentsInChildren<SpriteRenderer>())
            {
                sr.DOFade(0, 1).SetEase(Ease.InOutBack);
            }
            MoovingTable = false;
        });
    }

    public void MoveBtns()
    {
        // Resetting the timer here stops Process from calling MoveBtns every frame once the
        // countdown reaches zero.
        this.timerBtns = 5;
        // The music button's hop starts only when the sound button reaches its top, which gives a
        // staggered bounce.
        sounds_btn.gameObject.transform.DOLocalMoveY(0.5f, 0.2f).OnComplete(() => {
            sounds_btn.gameObject.transform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutBounce);
            music_btn.gameObject.transform.DOLocalMoveY(0.5f, 0.2f).OnComplete(() => {
                music_btn.gameObject.transform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutBounce);
            });
        });
    }

    public override void Release()
    {
        PlayBtn.transform.localScale = Vector3.zero;
        PlayBtn.transform.localPosition = new Vector3(-2.78f, -1.03f, 0);
        Pumpkin.GetComponent<Animator>().enabled = false;
        // KillAll stops every active DOTween tween, so pending OnComplete callbacks from Init or
        // ShowPlayBtn never fire after Release.
        DOTween.KillAll();
        // These zero-duration tweens are created after KillAll, so they survive it; they return
        // the level buttons to x = 3.29, where ShowPlayBtn slides them from.
        Level_1.transform.DOLocalMoveX(3.29f, 0);
        Level_2.transform.DOLocalMoveX(3.29f, 0);
        Level_3.transform.DOLocalMoveX(3.29f, 0);
        PurchaceBtn.transform.localScale = Vector3.zero;
        NoAdsBtn.transform.localScale = Vector3.zero;

        MoovingTable = false;
        // This parks the table at x = -20, but ShowLangMenu first moves it to -15 before sliding
        // it in.
        LangMenu.transform.position = new Vector3(-20f, 0f, 0f);
    }
    public override void Process()
    {
        this.timerBtns -= Time.deltaTime;
        if (this.timerBtns <= 0)
            MoveBtns();
        // Each cloud is handed to PlaygroundController.MoveCloud on every Process call.
        foreach (GameObject obj in Clouds)
        {
            PlaygroundController.Instance.MoveCloud(obj);
        }
    }
}
