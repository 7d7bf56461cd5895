/*
 * Runs one round of a Unity sorting game. Init picks one of two character sets with
 * GameManager.Instance.IsPeppaTime, builds a pool of player objects and sets the grid and goal
 * from HardLevel. It then either starts the tutorial or spawns items onto a grid tracked by
 * Ocupation. Each frame Process counts down the timers, moves clouds and birds, spawns more items
 * when AppearTimer runs out and calls Process on each item; once IsGameOver is true it calls
 * GameOver a single time, guarded by TableOnScreen. PeppaMoveItemToBox delivers a carried item
 * with a pooled player through chained DOTween callbacks, and Release resets the shared state so
 * Init can run again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Holoville.HOTween;

public partial class PlaygroundController : BaseController
{
	/// <summary>
	/// Set to this object in Awake, so it holds whichever instance awoke last.
	/// </summary>
	public static PlaygroundController Instance;
	/// <summary>
	/// The item being carried, stored with its copy by SetMovingPair. RemoveMoovingObj clears it,
	/// and so does PeppaMoveItemToBox before the delivery walk starts.
	/// </summary>
	public GameObject MoovingObj;
	public GameObject MoovingCopy;
	public GameObject ItemPref;
	public GameObject CopyPref;
	public GameObject PeppaPref;
	public GameObject ScoreAdder;
	public GameObject CanvasGui;
	public GameObject FadePause;
	public GameObject TableRec;
	public GameObject MenuBtn;
	public GameObject ReplayBtn;
	public GameObject PauseBuffer;
	public int VerticalItemCount;
    public int HorizontalItemCount;
    public int ItemsPerMinute;

	/// <summary>
	/// Full sprite lists. PreloadSounds copies into Fruits and Vegs only the sprites whose name has
	/// a loaded sound. CountPositionFromIndex reads the bounds of FruitsAll[4], so this list needs
	/// at least five entries.
	/// </summary>
	public List<Sprite> FruitsAll = new List<Sprite>(); 
	public List<Sprite> VegsAll = new List<Sprite>(); 

	/// <summary>
	/// Grid of cells indexed [row, column]. True means the cell is free and false means an item
	/// sits there. Init allocates it after SetLevelParametrs has set the grid size.
	/// </summary>
	private bool [,] Ocupation;
	/// <summary>
	/// Items that Process updates every frame, that IsPositionFruit searches and whose animators
	/// PauseAll switches off.
	/// </summary>
	public List<ItemRef> ItemReferenceOnScreen  = new List<ItemRef>();
	public List<GameObject> ItemsOnScreen 		= new List<GameObject>();
	public List<GameObject> PlayerPrefabs 		= new List<GameObject>();
    public List<GameObject> HippoPrefabs = new List<GameObject>();
    public List<GameObject> PeppaPrefabs = new List<GameObject>();
    /// <summary>
    /// Holds two inactive instances per entry of PlayerPrefabs, filled by CreatePool and handed out
    /// in turn by ActivatePeppa.
    /// </summary>
    public List<GameObject> PlayerPool 			= new List<GameObject>();
	public List<GameObject> BirdsPref    		= new List<GameObject>();
	public List<string> 	GoodSound    		= new List<string>();
	/// <summary>
	/// Pool objects currently walking. PauseAll freezes their animators, and each finished walk
	/// removes its object.
	/// </summary>
	private List<GameObject> PlayersObj 		= new List<GameObject>();
	private List<GameObject> Birds 				= new List<GameObject>();
	public List<Sprite> Fruits = new List<Sprite>();
	public List<Sprite> Vegs = new List<Sprite>();

	// GuiWindowObjets
	public List<GameObject>   Clouds 				= new List<GameObject>();
	public List<GameObject>   Adders 				= new List<GameObject>();
	/// <summary>
	/// Top scores. LoadScores fills five, and GameOver adds the current score and sorts the list
	/// from high to low.
	/// </summary>
	public List<int>		  Scores				= new List<int>();
	/// <summary>
	/// Seconds until Process calls BirdFly again; it is reset to 4 after each call.
	/// </summary>
	public float 			  BirdTimer 			= 2f;
	public GameObject[]       TutorialObjcts;

	public AudioClip 		PeppaLaght;
	public AudioClip 		DadWellDone;
	public AudioClip 		MomWelDone;
	public Sprite Grass;



	/// <summary>
	/// Counts down in Process while items are spawning. At zero GenerateItems runs and sets it back
	/// to 4.
	/// </summary>
	public float AppearTimer;
	public float CloudSpeed;
    /// <summary>
    /// LevelTimer counts down from TimePerLevel. TimeSlide shows the elapsed fraction, and
    /// IsGameOver fires when LevelTimer reaches zero.
    /// </summary>
    public float TimePerLevel;
    public float LevelTimer;
	public int Score;
	public Slider TimeSlide;

	public bool PausePressed;
	public bool TableOnScreen;
    public bool Initialized;
    public bool HighScore;
	public bool TutorialSet;
	public bool TutorialDone;
	/// <summary>
	/// While this is true, Process stops the level timer. Release resets it to false.
	/// </summary>
	private bool FruitGethered;
    public GameObject HighscoreLabel;
    public GameObject PauseBtn;
    public GameObject PauseBtnPlay;

    //score
    public int CurrentScore;
    //enum
	public enum ItemTypes { veg,fruit,bad};

	/// <summary>
	/// A grid cell: i is the row from 0 to VerticalItemCount-1, and j is the column from 0 to
	/// HorizontalItemCount-1.
	/// </summary>
	public struct Index
	{
		public int i;
		public int j;
	}

	public Text CurScore;
    public Text HighScore1;
    public Text HighScore2;
    public Text HighScore3;
    public Text HighScore4;
    public Text HighScore5;
    public Text WellDoneText;
	public Text FruitsLeft;
	public Text ItemsLeft;
	public Text 		TimeText;
	public Text 		ScoreTex;
	public Text 		ScoreText;

    public Sprite PlaySprite;
    public Sprite PauseSprite;

	public bool WellDoneScreenBool;
    public GameObject WellDoneNew;
    public GameObject BoxFruit;
	public GameObject BoxVeg;
    public GameObject BoxBad;
	public ParticleSystem ScoreStars;
	public ParticleSystem Stars;

	public GameObject WellDone;
	
	public GameObject ArrowPref;
    // New
    public GameObject ItemParent;

	public Animator FruitsLeftAnim;


	// AUDIO
	public AudioSource MusicSorce;
	public AudioSource StreamSorce;
	/// <summary>
	/// VoiceSorce plays item names and praise. PlayGoodSound does nothing while it is busy.
	/// </summary>
	public AudioSource VoiceSorce;

	public AudioClip PlaygroundFon;
	public AudioClip WrongItem;
	public AudioClip Chewing;
    public AudioClip WinningSound;
    public AudioClip WinningPeppa;
    public AudioClip WinningHippo;
    public AudioClip WellDonePeppa;
    public AudioClip FruitFall;
	public AudioClip BirdSound;

	/// <summary>
	/// Counts the bad items GenerateItems has kept. Once it reaches BadGrassCount4Level, further
	/// bad rolls become fruit or veg. Release sets it back to 0.
	/// </summary>
	public int BadGrassOnScreenCount;
	/// <summary>
	/// BirdFly stops adding birds once this reaches 8. Release sets it back to 0.
	/// </summary>
	private int BirdsOnScreenCount;


	/// <summary>
	/// True while the pause panel slides. Pause ignores presses until that tween completes.
	/// </summary>
	public bool MoovingPause;
	public bool WellDoneScreenActive;	
	public float Scale4Item;

	public ButtonController sounds_btn;
	public ButtonController music_btn;

	/// <summary>
	/// 1 is easy, 2 medium and 3 hard, set by the SetLevel methods and read by the next Init.
	/// SetLevelParametrs maps 0 to 3.
	/// </summary>
	public int HardLevel;
	public int BadGrassCount4Level;
	/// <summary>
	/// RightCount counts items delivered to a box this round. NeedRightForLevel is the goal; it
	/// drives FillBasket and the FruitsLeft label.
	/// </summary>
	public int RightCount;
	public int NeedRightForLevel;
	public int DCountRightForLevel;

	public GameObject TimeGroup;
	public Image Basket;

    // New version
    public Font Peppafont;
    public Font Hippofont;
    public SpriteRenderer BackRecordTbl;
    public Sprite HippoRecord;
    public Sprite PeppaRecord;

    public SpriteRenderer NewHighScore;
    public Sprite HippoHightScore;
    public Sprite PeppaHightScore;

    public SpriteRenderer WelldoneStar;
    public Sprite HippoStar;
    public Sprite PeppaStar;

    public SpriteRenderer WelldoneText;
    public Sprite HippoWellDone;
    public Sprite PeppaWellDone;

    public bool animating;
    /// <summary>
    /// Index into PlayerPool that ActivatePeppa hands out next. It wraps at twice
    /// PlayerPrefabs.Count.
    /// </summary>
    private int PeppaNumb;


	void Awake(){
		Instance = this;

	}
	// Use this for initialization
    public override void Init()
    {
        // Order matters here. PreloadSounds must fill Fruits and Vegs before items are built,
        // PlayerPrefabs must be filled before CreatePool, and SetLevelParametrs must set the grid
        // size before Ocupation is allocated and cleared.
        CloudSpeed = 0.2f;
        PauseBuffer.transform.localPosition = Vector3.zero;
        sounds_btn.Init();
        music_btn.Init();
        PausePressed = false;
        MoovingPause = false;
        PauseBtn.SetActive(true);
        PauseBtnPlay.SetActive(false);

        Stars.Stop();
        // A new array is made on every run because Release sets it to null. Tutorial fills all six
        // slots.
        TutorialObjcts = new GameObject[6];
       
        EnableFadePause(false);
        ScoreStars.Stop();
        PauseBtn.SetActive(true);

        PreloadSounds();
        ScoreStars.Stop();
        print("Lang ======" + Languages.Instance.GetLanguageName());

        // Cleared so that repeated Init calls do not stack prefabs from earlier runs.
        PlayerPrefabs.Clear();
        // Picks the fonts, the art for the record table, star and labels, the winning sound and
        // the player prefabs for one character set. Null prefab entries are skipped, so the pool
        // holds only real prefabs.
        if (GameManager.Instance.IsPeppaTime())
        {
            CurScore.font = Peppafont;
            HighScore1.font = Peppafont;
            HighScore2.font = Peppafont;
            HighScore3.font = Peppafont;
            HighScore4.font = Peppafont;
            HighScore5.font = Peppafont;
            WellDoneText.font = Peppafont;
            FruitsLeft.font = Peppafont;
            ItemsLeft.font = Peppafont;
            ScoreTex.font = Peppafont;
            ScoreText.font = Peppafont;
            TimeText.font = Peppafont;
            CurScore.font = Peppafont;
            HighScore1.font = Peppafont;
            HighScore2.font = Peppafont;
            HighScore3.font = Peppafont;
            HighScore4.font = Peppafont;
            HighScore5.font = Peppafont;
            WellDoneText.font = Peppafont;
            FruitsLeft.font = Peppafont;
            ItemsLeft.font = Peppafont;
            TimeText.font = Peppafont;
            ScoreTex.font = Peppafont;
            // The font is set on the ScoreAdder prefab's child text, so every label that Adder
            // instantiates from it uses the font too.
            ScoreAdder.transform.FindChild("Text").gameObject.GetComponent<Text>().font = Peppafont;
            BackRecordTbl.sprite = PeppaRecord;
            NewHighScore.sprite = PeppaHightScore;
            WelldoneStar.sprite = PeppaStar;
            WelldoneText.sprite = PeppaWellDone;
            WinningSound = WinningPeppa;

            for (int i = 0; i < PeppaPrefabs.Count; i++)
            {
                if (PeppaPrefabs[i] != null)
                {
                    PlayerPrefabs.Add(PeppaPrefabs[i]);
                }
            }
        }
        else
        {
            CurScore.font = Hippofont;
            HighScore1.font = Hippofont;
            HighScore2.font = Hippofont;
            HighScore3.font = Hippofont;
            HighScore4.font = Hippofont;
            HighScore5.font = Hippofont;
            WellDoneText.font = Hippofont;
            FruitsLeft.font = Hippofont;
            ItemsLeft.font = Hippofont;
            ScoreTex.font = Hippofont;
            ScoreText.font = Hippofont;
            TimeText.font = Hippofont;
            CurScore.font = Hippofont;
            HighScore1.font = Hippofont;
            HighScore2.font = Hippofont;
            HighScore3.font = Hippofont;
            HighScore4.font = Hippofont;
            HighScore5.font = Hippofont;
            WellDoneText.font = Hippofont;
            FruitsLeft.font = Hippofont;
            ItemsLeft.font = Hippofont;
            TimeText.font = Hippofont;
            ScoreTex.font = Hippofont;
            ScoreAdder.transform.FindChild("Text").gameObject.GetComponent<Text>().font = Hippofont;
            BackRecordTbl.sprite = HippoRecord;
            NewHighScore.sprite = HippoHightScore;
            WelldoneStar.sprite = HippoStar;
            WelldoneText.sprite = HippoWellDone;
            WinningSound = WinningHippo;

            for (int i = 0; i < HippoPrefabs.Count; i++)
            {
                if (HippoPrefabs[i] != null)
                {
                    PlayerPrefabs.Add(HippoPrefabs[i]);
                }
            }
        }

		CreatePool();

		// Stores the chosen level before SetLevelParametrs runs, so a stored 0 is saved as 0 even
		// though the field then becomes 3.
		PlayerPrefs.SetInt("HardLevel",HardLevel);		
		
		SetLevelParametrs();
		FillBasket();
		Ocupation = new bool[VerticalItemCount, HorizontalItemCount];

		ClearOcupation();
		// The tutorial replaces item spawning on the first three launches. Both branches increment
		// and save LaunchCount. Example: LaunchCount 2 runs the tutorial and becomes 3, so the
		// next launch goes straight to play.
		if(GameManager.Instance.LaunchCount<3){
			Tutorial();
		}else{
			TutorialDone = true;
			GameManager.Instance.LaunchCount++;
			PlayerPrefs.SetInt("LaunchCount",GameManager.Instance.LaunchCount);
			// Boxes go straight to their play positions here. The tutorial instead drops them from
			// above the screen.
			BoxFruit.transform.position = new Vector3(-6.07f,1.3f,-0.4f);
			BoxVeg.transform.position   = new Vector3(-6.43f,-0.96f,-0.5f);
			BoxBad.transform.position   = new Vector3(-6.79f,-3.37f,-0.6f);
			BoxFruit.GetComponent<SpriteRenderer>().DOFade(1f,0.5f);
			BoxVeg.GetComponent<SpriteRenderer>().DOFade(1f,0.5f);
			BoxBad.GetComponent<SpriteRenderer>().DOFade(1f,0.5f);
			GenerateItems();
            // Only this branch sets the timers. The tutorial path leaves TimePerLevel and
            // LevelTimer as they were.
            TimePerLevel = 65f;
            LevelTimer = TimePerLevel;
		}

		FruitsLeft.text = NeedRightForLevel.ToString();

		// One bird starts at once; Process adds more every 4 seconds.
		BirdFly();
		ManagerGoogle.Instance.ShowFullscreenBanner();
		AudioController.PlayMusic(MusicSorce,PlaygroundFon,true);
	}

	/// <summary>
	/// Resets Score and RightCount, then sets the grid size, item scale, bad item cap and goal from
	/// HardLevel. The if blocks are not chained with else, so level 0 sets HardLevel to 3 and the
	/// level 3 block then also runs and overwrites the values. The round ends with a 4x6 grid,
	/// scale 1.2, a cap of 4 and a goal of 15. A HardLevel outside 0 to 3 keeps the previous grid
	/// values.
	/// </summary>
	void SetLevelParametrs(){
	
		Score = 0;				  
		RightCount = 0;
		
			if(HardLevel==0){
				Scale4Item = 1.2f;
				VerticalItemCount = 4;
				HorizontalItemCount=6;
				HardLevel=3;
				NeedRightForLevel = 5;
				DCountRightForLevel = 1;
			 TimeGroup.SetActive(true);
			}
		if(HardLevel==1){
			VerticalItemCount = 3;
			HorizontalItemCount=4;
			Scale4Item = 1.6f;
			HardLevel=1;
			BadGrassCount4Level = 2;
			NeedRightForLevel = 5;
			DCountRightForLevel = 3;			
			// Level 1 hides the time group. Process also never ticks LevelTimer on this level, so
			// the round cannot end by time.
			TimeGroup.SetActive(false);
		}
		if(HardLevel==2){
				VerticalItemCount = 4;
				HorizontalItemCount=5;
				Scale4Item = 1.35f;
				HardLevel=2;
				BadGrassCount4Level = 3;
				NeedRightForLevel = 10;
				DCountRightForLevel = 3;
			TimeGroup.SetActive(true);
		}
		if(HardLevel==3){
			VerticalItemCount = 4;
			HorizontalItemCount=6;
			Scale4Item = 1.2f;
			HardLevel=3;
			BadGrassCount4Level = 4;
			NeedRightForLevel = 15;
			DCountRightForLevel = 4;			
			TimeGroup.SetActive(true);
		}		
	}

	/// <summary>
	/// Loads each sprite's sound into LanguageAudio under its sprite name and keeps only the
	/// sprites whose sound is then found. Fruits and Vegs therefore hold only items that
	/// PlayItemName can voice. Vegetable sounds load from the same "Fruits" group. GoodSound
	/// phrases load from "FRAZES" but stay in their list even when missing, so PlayGoodSound checks
	/// each one again.
	/// </summary>
	public void PreloadSounds(){

		print ("==========================PreloadSounds====start");

		Vegs.Clear ();
		Fruits.Clear ();

		for (int i = 0; i < FruitsAll.Count; i++) {
			print ("Fruits i="+i);
			string groupName = "Fruits";
			string name = FruitsAll[i].name;
			print( groupName + " " + name);
			LanguageAudio.Instance.LoadSoundByName(name,true,groupName);
			if(LanguageAudio.Instance.GetSoundByName(name,true) != null ){
				Fruits.Add(FruitsAll[i]);
			}else{
				print("No sound found - "+ name);
			}
		}


		for (int i = 0; i < VegsAll.Count; i++) {
			string groupName = "Fruits";
			string name = VegsAll[i].name;
			print( groupName + " " + name);
			LanguageAudio.Instance.LoadSoundByName(name,true,groupName);
			if(LanguageAudio.Instance.GetSoundByName(name,true) != null ){
				Vegs.Add(VegsAll[i]);
			}else{
				print("No sound found - "+ name);
			}
		}




		for(int i = 0 ;i < GoodSound.Count;i++){
			string groupName = "FRAZES";
			string name = GoodSound[i];
            print(groupName + " " + name);
			LanguageAudio.Instance.LoadSoundByName(name,true,groupName);
            if (LanguageAudio.Instance.GetSoundByName(name, true) == null)
            {
                print("No sound found - " + name);
            }
		}

        print("==========================PreloadSounds====over");
	}

	/// <summary>
	/// Looks the clip up by name and plays it once on VoiceSorce. A missing clip is only logged.
	/// Callers pass the item's sprite name, the same key PreloadSounds loaded.
	/// </summary>
	public void PlayItemName(string name){
		print("Name to play="+name);
		if(LanguageAudio.Instance.GetSoundByName(name,true)!=null){
			AudioController.PlayStream(VoiceSorce,LanguageAudio.Instance.GetSoundByName(name,true),false);
		}else{
			print("Sound not found = "+ name);
			return;
		}
	}

	/// <summary>
	/// Toggles pause. Pausing stops the animators, every HOTween tween (which includes the birds),
	/// the audio streams and every DOTween tween, then restarts only the panel tweens. The panel
	/// slides 8 units right in 1 s. Resuming slides it 8 units back in 0.5 s with a bounce and
	/// clears PausePressed only when that slide ends, so presses during either slide are ignored.
	/// </summary>
	public void Pause(){
		if(!MoovingPause){
			if(!PausePressed){
				MoovingPause = true;				
                EnableFadePause(true);
				PausePressed = true;					
				print("pause");
				PauseAll(true);

				if(WellDoneScreenBool){
					Stars.Pause();
				}
				foreach (IHOTweenComponent tween in HOTween.GetAllTweens()) {
					tween.Pause();
				}

				ShowExtraButtons(false);
				AudioController.PauseStreams(true);
				DOTween.PauseAll();

				// DOTween.PauseAll above also pauses tweens on the pause buffer, buttons and overlay.
				// DOPlay resumes these so the pause panel can still animate.
				FadePause.GetComponent<SpriteRenderer>().DOPlay();
				PauseBuffer.transform.DOPlay();
				PauseBtn.transform.DOPlay();
				PauseBtnPlay.transform.DOPlay();
				// The move is relative, so each pause adds 8 and each resume subtracts 8 from the
				// current x; the two must stay paired. Release kills the tween and puts the buffer
				// back at zero.
				PauseBuffer.transform.DOLocalMoveX(PauseBuffer.transform.localPosition.x + 8f, 1f).OnStart(delegate()
				{ 
					PauseBtn.transform.DORotate(new Vector3(0,360, 0f),0.5f,RotateMode.FastBeyond360);
					PauseBtnPlay.transform.DORotate(new Vector3(0,360, 0f),0.5f,RotateMode.FastBeyond360).OnStart(delegate()
						{ 
							// Once the fade ends, the pause button is hidden and the play button
							// shown.
							PauseBtn.GetComponent<SpriteRenderer>().DOFade(1f,0.25f).SetEase(Ease.OutCubic).OnComplete(delegate()
							{
								PauseBtn.SetActive(false);
								PauseBtnPlay.SetActive(true);
							});
						});
				}).OnComplete(delegate()
				{
					MoovingPause = false;
				});
									
			}else if(PausePressed){
				// Resume order: stars, HOTween, animators, then every DOTween tween and the audio
				// streams.
				MoovingPause = true;
				if(WellDoneScreenBool){
					Stars.Play();
				}

				foreach (IHOTweenComponent tween in HOTween.GetAllTweens()) {
					tween.Play();
				}
				ShowExtraButtons(true);
				PauseAll(false);
				DOTween.PlayAll();
				AudioController.PauseStreams(false);
				

				
				PauseBuffer.transform.DOLocalMoveX(PauseBuffer.transform.localPosition.x - 8f, 0.5f).OnStart(delegate()
				{ 
					
					PauseBtn.transform.DORotate(new Vector3(0, 360, 0f),0.5f,RotateMode.FastBeyond360);
					PauseBtnPlay.transform.DORotate(new Vector3(0, 360, 0f),0.5f,RotateMode.FastBeyond360);
				}
					).SetEase(Ease.OutBounce).OnComplete(delegate()
				{
					PausePressed = false;
					MoovingPause = false;

				});
				// This is called straight away, so the overlay fades out while the panel is still
				// sliding back.
				EnableFadePause(false);
			}
		}
	}



	/// <summary>
	/// Each of the three level setters slides its own menu button to x 0 and the other two to 0.8
	/// in 0.3 s, then stores the level that the next Init reads.
	/// </summary>
	public void SetLevelEasy(){
        MenuController.Instance.Level_1.transform.DOLocalMoveX(0,0.3f).OnStart(delegate()
        {
            MenuController.Instance.Level_2.transform.DOLocalMoveX(0.8f, 0.3f);
            MenuController.Instance.Level_3.transform.DOLocalMoveX(0.8f, 0.3f);
        });
		HardLevel = 1;
	}

	public void SetLevelMedium(){

        MenuController.Instance.Level_2.transform.DOLocalMoveX(0, 0.3f).OnStart(delegate()
        {
            MenuController.Instance.Level_1.transform.DOLocalMoveX(0.8f, 0.3f);
            MenuController.Instance.Level_3.transform.DOLocalMoveX(0.8f, 0.3f);
        });

		HardLevel = 2;
	}
	public void SetLevelHard(){

        MenuController.Instance.Level_3.transform.DOLocalMoveX(0, 0.3f).OnStart(delegate()
        {
            MenuController.Instance.Level_2.transform.DOLocalMoveX(0.8f, 0.3f);
            MenuController.Instance.Level_1.transform.DOLocalMoveX(0.8f, 0.3f);
        });


		HardLevel = 3;

	}
	/// <summary>
	/// Spawns a random bird prefab, at most 8 per round, and loops it forever along its HOPath.
	/// BirdsPref must not be empty.
	/// </summary>
	public void BirdFly(){
		if(BirdsOnScreenCount<8){
			int rndA = UnityEngine.Random.Range(0,BirdsPref.Count);
			GameObject bird = Instantiate(BirdsPref[rndA]) as GameObject;
			
			Birds.Add(bird);
			BirdsOnScreenCount++;
			// The loop takes two seconds per path point; a path with 5 points takes 10 s per lap.
			float timer = bird.GetComponent<Holoville.HOTween.Path.HOPath>().GetPoints().Length * 2;
			HOTween.To(bird.transform, timer, new TweenParms().Prop("position", bird.GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path(), true).Loops(-1).Ease(EaseType.Linear));

		}
	}

	/// <summary>
	/// Sets up a three-item tutorial with a goal of 3, leaving Initialized false so Process spawns
	/// nothing. The boxes start above the screen and drop in one after another, each fading in,
	/// bouncing to its play height and starting its Blinck animation. The items and arrows are made
	/// only after the bad box lands, and TutorialSet is set last. Process therefore checks for the
	/// end of the tutorial only after everything exists.
	/// </summary>
	public void Tutorial(){
		GameManager.Instance.LaunchCount++;
		PlayerPrefs.SetInt("LaunchCount",GameManager.Instance.LaunchCount);
		Initialized = false;
		NeedRightForLevel = 3;
		BoxFruit.transform.position = new Vector3(-6.07f,9.3f,-0.4f);
		BoxVeg.transform.position   = new Vector3(-6.43f,8.04f,-0.5f);
		BoxBad.transform.position   = new Vector3(-6.79f,6.63f,-0.6f);
		BoxFruit.GetComponent<SpriteRenderer>().DOFade(1f,0.5f).OnStart(delegate()
		{ 

			BoxFruit.transform.DOMoveY(1.3f,1f).SetEase(Ease.OutBounce);
		}).
		OnComplete(delegate()
			{ 
			
			BoxFruit.GetComponent<Animator>().SetBool("Blinck",true);
			BoxVeg.GetComponent<SpriteRenderer>().DOFade(1f,0.5f)
				.OnStart(delegate()
				{ 
					BoxVeg.transform.DOMoveY(-0.96f,1f).SetEase(Ease.OutBounce);
				})	
				.OnComplete(delegate()
				{
					BoxVeg.GetComponent<Animator>().SetBool("Blinck",true);
					BoxBad.GetComponent<SpriteRenderer>().DOFade(1f,0.5f)
						.OnStart(delegate()
								 { 
							BoxBad.transform.DOMoveY(-3.37f,1f).SetEase(Ease.OutBounce).OnComplete(delegate()
													{ 
		BoxBad.GetComponent<Animator>().SetBool("Blinck",true);
		//----------------------------------------------
		const string NamePrefix = "Arrow";

		GameObject moovingTutObjFruit;
		moovingTutObjFruit = Instantiate(ItemPref) as GameObject;
		moovingTutObjFruit.name = "FruitTutor";
		Vector3 pos = BoxFruit.transform.position;		
		
		print(1);
		// Slots 0, 2 and 4 hold the fruit, veg and bad items, and slots 1, 3 and 5 hold their
		// arrows. Release destroys whatever is still in them.
		TutorialObjcts[0] = moovingTutObjFruit;
		print(2);
		// Each item sits to the right of its box (11, 9 and 7 units), and its arrow sits 2 units
		// nearer the box.
		pos.x +=11f;
		moovingTutObjFruit.transform.position = pos;
		ItemRef itemRefFruit = moovingTutObjFruit.GetComponent<ItemRef>();
		itemRefFruit.type = ItemTypes.fruit;
		itemRefFruit.Init();
		
		
		GameObject ArrowFruit;
		ArrowFruit = Instantiate(ArrowPref) as GameObject; 
		ArrowFruit.name = NamePrefix;
		
		TutorialObjcts[1] = ArrowFruit;
		
		pos.x -= 2f;
		print(pos);
		ArrowFruit.transform.position = pos; 
		// The arrow fades out, fades back in, then repeats a slide toward the box 100 times (7, 5
		// and 3 units for the three rows).
		ArrowFruit.GetComponent<SpriteRenderer>().DOFade(0f,1f).OnComplete(delegate()
						   { 
			ArrowFruit.GetComponent<SpriteRenderer>().DOFade(1f,1f)
				.OnComplete(delegate()
					{
						ArrowFruit.transform.DOMoveX(ArrowFruit.transform.position.x-7f,2f).SetLoops(100);
					});
						   });
		// Parenting makes the arrow follow its box.
		ArrowFruit.transform.parent = BoxFruit.transform;


		//-------------------------------------------------------------------------
		GameObject moovingTutObjVeg;
		moovingTutObjVeg = Instantiate(ItemPref) as GameObject;
		moovingTutObjVeg.name = "VegTutor";
		TutorialObjcts[2] = moovingTutObjVeg;
		pos = BoxVeg.transform.position;		
		pos.x +=9f;
		moovingTutObjVeg.transform.position = pos;
		ItemRef itemRefVeg = moovingTutObjVeg.GetComponent<ItemRef>();
		itemRefVeg.type = ItemTypes.veg;
		itemRefVeg.Init();
		GameObject ArrowVeg;
		ArrowVeg = Instantiate(ArrowPref) as GameObject;
		ArrowVeg.name = NamePrefix;
		
		
		TutorialObjcts[3] = ArrowVeg;
		
		pos.x -= 2f;
		ArrowVeg.transform.position = pos; 
		ArrowVeg.GetComponent<SpriteRenderer>().DOFade(0f,1f).OnComplete(delegate()
						   { 
			ArrowVeg.GetComponent<SpriteRenderer>().DOFade(1f,1f)
				.OnComplete(delegate()
					{
						ArrowVeg.transform.DOMoveX(ArrowVeg.transform.position.x-5f,2f).SetLoops(100);
					});
						   });
		ArrowVeg.transform.parent = BoxVeg.transform;
		
		
		//-------------------------------------------------------
		
		GameObject moovingTutObjBad;
		moovingTutObjBad = Instantiate(ItemPref) as GameObject;
		moovingTutObjBad.name = "BadTutor";
		pos = BoxBad.transform.position;
		TutorialObjcts[4] = moovingTutObjBad;
		
		
		
		pos.x +=7F;
		ItemRef itemRefBad = moovingTutObjBad.GetComponent<ItemRef>();
		moovingTutObjBad.transform.position = pos;
		GameObject ArrowBad;
		ArrowBad = Instantiate(ArrowPref) as GameObject;
		ArrowBad.name = NamePrefix;
		
		pos.x -= 2f;
		TutorialObjcts[5] = ArrowBad;
		
		ArrowBad.transform.position = pos; 
		ArrowBad.GetComponent<SpriteRenderer>().DOFade(0f,1f).OnComplete(delegate()
						   { 
			ArrowBad.GetComponent<SpriteRenderer>().DOFade(1f,1f)
				.OnComplete(delegate()
					{
						ArrowBad.transform.DOMoveX(ArrowBad.transform.position.x-3f,2f).SetLoops(100);
					});
						   });
		ArrowBad.transform.parent = BoxBad.transform;
		itemRefBad.type = ItemTypes.bad;
		itemRefBad.Init();


//--------------------
		
		ItemReferenceOnScreen.Add(itemRefFruit);
		// Only the references join the on-screen list, not ItemsOnScreen, so Process updates them
		// while Release destroys them through TutorialObjcts.
		ItemReferenceOnScreen.Add(itemRefVeg);
		ItemReferenceOnScreen.Add(itemRefBad);
		

		
		TutorialSet = true;

													});
								 });
				});
		});
	}

	/// <summary>
	/// Marks every cell free (true).
	/// </summary>
	void ClearOcupation(){
		for (int i = 0; i < VerticalItemCount; i++){
			for (int j = 0; j < HorizontalItemCount; j++){
				Ocupation[i,j] = true;
			}
		}
	}

	/// <summary>
	/// Restarts AppearTimer at 4 s and sets Initialized so Process keeps spawning. It spawns the
	/// smaller of ItemsPerMinute and the free cell count. With 6 (Release's value) and 24 free
	/// cells the first batch is 6, and the loop then sets ItemsPerMinute to 3, so later batches are
	/// 3. With no free cell nothing spawns and only the timer restarts.
	/// </summary>
	public void GenerateItems(){
		AppearTimer = 4f;
		Initialized = true;

		if(GetFreePositionsCount() != 0){
			float iterCount;
			if(ItemsPerMinute<GetFreePositionsCount()){iterCount = ItemsPerMinute;}else{iterCount = GetFreePositionsCount();}
			for (int i = 0; i< iterCount;i++){				
				GameObject item = Instantiate(ItemPref) as GameObject;
				ItemsOnScreen.Add(item);
				ItemRef itemRef = item.GetComponent<ItemRef>();
				ItemReferenceOnScreen.Add(itemRef);
				item.transform.localScale = new Vector3(Scale4Item,Scale4Item,1);
				// A bad roll past the cap is turned into fruit or veg with equal chance;
				// Range(0,2) returns only 0 or 1.
				itemRef.type = GameManager.GetRandomEnum<PlaygroundController.ItemTypes>();
				if(itemRef.type == ItemTypes.bad){
					if(BadGrassOnScreenCount < BadGrassCount4Level){
						BadGrassOnScreenCount++;
					}else{
						int rnd =  UnityEngine.Random.Range(0,2);
						if(rnd == 0){
							itemRef.type = ItemTypes.fruit;
						}else if(rnd == 1){
							itemRef.type = ItemTypes.veg;
						}
					}
				}
				itemRef.Init();
				// A free cell always exists here, because iterCount never exceeds the free count
				// and each iteration fills exactly one cell.
				Index indx = GetRandomFreePosition();
				itemRef.IndexI = indx.i;
				itemRef.IndexJ = indx.j;
				item.name = itemRef.type + " " + itemRef.IndexI + " " + itemRef.IndexJ;
				Ocupation[itemRef.IndexI,itemRef.IndexJ] = false;
				item.transform.position = CountPositionFromIndex(indx);
				item.transform.parent = ItemParent.transform;
				// After any batch runs, later batches are 3 items.
				ItemsPerMinute = 3;
			}	
		}


	}

	/// <summary>
	/// Collects every free cell row by row and returns one chosen uniformly. With no free cell the
	/// list is empty and indexing it throws, so callers must check GetFreePositionsCount first.
	/// </summary>
	public Index GetRandomFreePosition(){
		List<Index> positions = new List<Index>();
		for(int i = 0;i<VerticalItemCount;i++){
			for (int j = 0; j <HorizontalItemCount ; j++){
				if(Ocupation[i,j] == true){
					Index index = new Index();
					index.i = i;
					index.j = j;
					positions.Add(index);
				}
			}
		}
		int rnd = UnityEngine.Random.Range(0,positions.Count);
		return positions[rnd];
	}

	/// <summary>
	/// Lays the grid out centred on orig, with cell size taken from FruitsAll[4]'s sprite bounds,
	/// scaled by Scale4Item except on level 3, and gaps stepW and stepH. Example at level 2 with a
	/// 1x1 sprite: the cell is 1.35 and five columns give a total width of 6.75+0.8=7.55. Column 0
	/// is then at 1.4-3.775+0.675=-1.7, and each next column is 1.55 further right. Row 0 is at the
	/// top and rows go down.
	/// </summary>
	public Vector3 CountPositionFromIndex(Index indx){
		float itemWidth = FruitsAll[4].bounds.size.x;
		float itemHeight = FruitsAll[4].bounds.size.y;
		if(HardLevel!=3){
			itemWidth *= Scale4Item;
			itemHeight *= Scale4Item;
		}

		float stepW = 0.5f;float stepH = 0.5f;
		Vector3 orig = new Vector3(1.2f,-1.7f,0f);
		if(HardLevel==2){
			orig = new Vector3(1.4f,-1.4f,0f);
			stepW = 0.2f;
			stepH = 0.4f;
		}
		if(HardLevel==3){
			orig = new Vector3(1.2f,-1.4f,0f);
			stepW = 0.2f;
			stepH = 0.6f;
		}
		float TotalWidth = HorizontalItemCount*itemWidth+(HorizontalItemCount-1)*stepW;
		float TotalHeigtht = VerticalItemCount*itemHeight+(VerticalItemCount-1)*stepH;

		float targetX = orig.x - TotalWidth*0.5f + itemWidth*0.5f + indx.j*itemWidth + indx.j*stepW ;
		float targetY = orig.y + TotalHeigtht*0.5f - itemHeight*0.5f - indx.i*itemHeight - indx.i*stepH;
		// Each row down sits 0.4 lower on z than the row above.
		float targetZ =  ItemPref.transform.position.z - indx.i*0.4f;
		return new Vector3(targetX,targetY,targetZ);
		
	}

	/// <summary>
	/// Counts free cells. The result is returned as a float but is always a whole number.
	/// </summary>
	public float GetFreePositionsCount(){
		float count = 0;
		for(int i = 0;i<VerticalItemCount;i++){
			for (int j = 0; j <HorizontalItemCount ; j++){
				if(Ocupation[i,j] == true){
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Marks a cell free again. The indices must lie inside the grid or the array access throws.
	/// </summary>
	public void SetPositionFree(int IndxI,int IndxJ){
		Ocupation[IndxI,IndxJ] = true;
	}

	/// <summary>
	/// Returns the first uneaten fruit or veg item at the cell, or null. Negative indices return
	/// null at once, and indices past the grid simply match nothing, so GetNearFruit can probe all
	/// four neighbours of an edge cell.
	/// </summary>
	public ItemRef IsPositionFruit(int indxI,int indxJ){
		if( indxJ >= 0 && indxI >= 0){
			for(int i =0;i< ItemReferenceOnScreen.Count;i++){
				if(ItemReferenceOnScreen[i].IndexI == indxI && ItemReferenceOnScreen[i].IndexJ == indxJ && ItemReferenceOnScreen[i].eated == false){
					if(ItemReferenceOnScreen[i].type == ItemTypes.fruit || ItemReferenceOnScreen[i].type == ItemTypes.veg){
						return ItemReferenceOnScreen[i];
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Makes two inactive copies of every player prefab in two passes; with 3 prefabs the pool is
	/// p0, p1, p2, p0, p1, p2.
	/// </summary>
	public void CreatePool(){
		for(int i =0;i<PlayerPrefabs.Count;i++){
			GameObject ins = Instantiate(PlayerPrefabs[i]) as GameObject;
			ins.SetActive(false);
			PlayerPool.Add(ins);
		}			
		for(int i =0;i<PlayerPrefabs.Count;i++){
			GameObject ins = Instantiate(PlayerPrefabs[i]) as GameObject;
			ins.SetActive(false);
			PlayerPool.Add(ins);
		}
	}


	/// <summary>
	/// Hands out pool objects round robin. The wrap at PlayerPrefabs.Count*2 matches the pool size
	/// that CreatePool builds. The object starts 2 units past GetScreen.right, 0.5 above the given
	/// position and 0.1 lower on z, and is activated.
	/// </summary>
	public GameObject ActivatePeppa(Vector3 Position){

		GameObject instance = PlayerPool[PeppaNumb];
		PlayersObj.Add(instance);
		PeppaNumb++;
		
		if(PeppaNumb == PlayerPrefabs.Count*2){
			PeppaNumb = 0;
		}
		Vector3 pos = instance.transform.position;
		pos.x = GetScreen.right+2;
		pos.y = Position.y + 0.5f;
		pos.z = Position.z -0.1f;
		instance.transform.position = pos;
		instance.SetActive(true);
		
		return instance;
	}




	public GameObject GetMovingCopy(){
		return MoovingCopy;
	}

	/// <summary>
	/// Stores the carried item and its copy together. PeppaMoveItemToBox and WrongMove read both.
	/// </summary>
	public void SetMovingPair(GameObject Right,GameObject copy){
		MoovingCopy = copy;
		MoovingObj = Right;
	}

	public GameObject GetMovingObject(){
		return MoovingObj;
	}

	public void RemoveMoovingObj(){
		MoovingObj = null;
	}

	/// <summary>
	/// Adds amount to Score and shows a floating label under CanvasGui. The label bounces to scale
	/// 120 in 0.4 s, rises 3 units in 0.4 s and is destroyed; Adders keeps it so Release can
	/// destroy any still showing. Example: 10 shows "+ 10" and -5 shows "- 5", while 0 takes the
	/// else branch and shows "- 0".
	/// </summary>
	public void Adder( Vector3 pos, int amount){
		string resultString;
		print("===ADDER===");
		Score += amount;
		GameObject Adder = Instantiate(ScoreAdder) as GameObject;
		Adder.transform.position = pos;
		Adders.Add(Adder);
		Adder.transform.parent = CanvasGui.transform;
		Text AdderText = Adder.transform.FindChild("Text").gameObject.GetComponent<Text>();
		resultString = string.Empty;
		if(amount > 0){
			resultString = "+ " + amount ;
		}else{
			resultString = "- " + Mathf.Abs(amount);
		}
		AdderText.text = resultString;
		Adder.transform.DOScale(new Vector3(120,120,100),0.4f).SetEase(Ease.OutBounce).OnComplete(delegate()
		{ 

			Adder.transform.DOMoveY(Adder.transform.position.y+3,0.4f).OnStart(delegate()
																			   { 
			}).OnComplete(
				delegate()
				{
					Destroy(Adder);
				});
		}
		);



	} 

	/// <summary>
	/// Plays one praise clip, and only when VoiceSorce is idle. The roll covers the GoodSound
	/// indices plus extra slots: three in English (PeppaLaght, DadWellDone, MomWelDone) and one
	/// otherwise (PeppaLaght). Example with 4 phrases in English: Range(0,7) gives 0 to 6, so 0 to
	/// 3 pick a phrase, 4 PeppaLaght, 5 DadWellDone and 6 MomWelDone.
	/// </summary>
	public void PlayGoodSound(){
		if(!VoiceSorce.isPlaying){
			AudioClip SoundToPlay = PeppaLaght;
			int rnd = 4;
            string langName = Languages.Instance.GetLanguageName();
            if (langName == "English")
            {
                rnd = UnityEngine.Random.Range(0, GoodSound.Count + 3);
            }
            else
            {
                rnd = UnityEngine.Random.Range(0, GoodSound.Count + 1);
            }

			// A phrase with no loaded clip falls back to PeppaLaght, the initial value.
			if(rnd <  GoodSound.Count){
				if (LanguageAudio.Instance.GetSoundByName(GoodSound[rnd], true) != null)
				{
					SoundToPlay = LanguageAudio.Instance.GetSoundByName(GoodSound[rnd], true);
				}
			}else if(rnd == GoodSound.Count){
				SoundToPlay = PeppaLaght;
			}else if(rnd == GoodSound.Count +1){
				SoundToPlay = DadWellDone;
			}else if(rnd == GoodSound.Count +2){
				SoundToPlay = MomWelDone;
			}

			AudioController.PlayStream(VoiceSorce,SoundToPlay,false);
		}

	}
	/// <summary>
	/// Delivers the carried item to box with a pooled player object. The copy is removed and
	/// MoovingObj cleared first, so a new pick can start while the walk runs. Fruit and veg are
	/// voiced, while a bad item gets its PickedUp trigger and stops eating. A chain of tweens then
	/// walks the player to the item, parents the item to it, walks to the box column, drops to the
	/// box's height, and leaves the item in the box before the player walks off left and is
	/// deactivated.
	/// </summary>
	public void PeppaMoveItemToBox(GameObject box){

		print("Move to box =" + box.name);
		MoovingCopy.GetComponent<CopyRef>().RemoveSelf();
		
		GameObject ObjToMove = GetMovingObject();
		MoovingObj = null;
		if(ObjToMove != null){
			print(ObjToMove.name+" - Mooving This!");
			ItemRef RefToMove = ObjToMove.GetComponent<ItemRef>();
			if(RefToMove.type != ItemTypes.bad){
				PlayItemName(RefToMove.GetFruit().GetComponent<SpriteRenderer>().sprite.name);
                RefToMove.ClearFromEating();
                // Picked: no weed may choose it while it is carried.
                RefToMove.eated = true;
			}
			RefToMove.toucheble = false;
			if(RefToMove.type == ItemTypes.bad){
				RefToMove.GrassAnim.SetTrigger("PickedUp");
				RefToMove.pickedUp = true;
				RefToMove.StopEating();
			}
			// Walk times scale with distance so the speed stays constant. allTime/distance is
			// seconds per unit over the player-to-box distance. Example: a player 10 units from
			// the box and 4 from the item takes 2/10*4 = 0.8 s to reach the item.
			float allTime = 2f;
			GameObject Peppa  = ActivatePeppa(ObjToMove.transform.position);
			//-------
			Vector3 pos = ObjToMove.transform.position;
			pos.z = Peppa.transform.position.z - 0.1f;
			ObjToMove.transform.position = pos;
			float ItemPositionX=1f;
            float distance = Vector3.Distance(box.transform.position, Peppa.transform.position);
            float distance_obj = Vector3.Distance(ObjToMove.transform.position, Peppa.transform.position);
            float distance_box = Vector3.Distance(box.transform.position, ObjToMove.transform.position);
			Peppa.transform.DOMoveX(ObjToMove.transform.position.x,allTime/distance*distance_obj).SetDelay(0.2f).OnStart(delegate()
			{ 
					if(ObjToMove != null){
						ObjToMove.transform.DOMoveZ(Peppa.transform.position.z - 0.1f,0);
					}
				Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetBool("isStand",false);	
				Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetTrigger("Go");	
					
					PlayGoodSound();
			})
				.OnComplete(delegate()
				            { 	
				// A destroyed item compares equal to null in Unity. If the item is gone by now,
				// the player just walks off left.
				if(ObjToMove==null){
					Peppa.transform.DOMoveX(GetScreen.left-3,allTime/distance*distance_obj).OnComplete(delegate()
					   { 
						PlayersObj.Remove(Peppa);
					   });
				}else{

					// The item is flagged as carried before it is parented to the player, so it
					// follows the player on every later move.
					RefToMove.Mooving = true;                  
					Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetBool("isStand",true);	
					ObjToMove.transform.parent = Peppa.transform;
					// Every trip lines up on BoxFruit's x plus 1, because the boxes differ only
					// slightly in x (-6.07, -6.43, -6.79). The DOMoveY that follows picks the
					// target box by its height.
					Peppa.transform.DOMoveX(BoxFruit.transform.position.x+ItemPositionX,allTime/distance*distance_box).SetDelay(0.3f).OnStart(delegate()
					{ 
						print("RightCount "+RightCount+" || NeedRightForLevel "+NeedRightForLevel);
						print("Tween 2 COUNT +1 ="+RightCount);
						Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetBool("isStand",false);	
						Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetTrigger("Go");	
						
					}).OnComplete(delegate()
					{ 
						
						Peppa.transform.DOMoveY(box.transform.position.y,0.4f)
							.OnComplete(delegate()
							{ 
							if(ObjToMove==null){
								Peppa.transform.DOMoveX(GetScreen.left-3,allTime/distance*distance_obj).OnComplete(delegate()
								                                                                                   { 
									PlayersObj.Remove(Peppa);
								});
                                print("Tween 4 Obj=null");
							}else{
                                print("Has Fruit");
                                //---------------BOX FRUIT PUT 
                                RightCount++;
                                Adder(box.transform.position, 10);
                                // Past the goal the item still goes into the box; only the
                                // basket and the finish check are skipped.
                                if (RightCount <= NeedRightForLevel)
                                {
                                    FillBasket();
                                    // Every level finishes here at its goal; the tutorial's 3
                                    // ends through Process.
                                    if (NeedRightForLevel - RightCount <= 0 && NeedRightForLevel > 3)
                                    {
                                        FruitsLeftFinish();
                                    }
                                }




								ObjToMove.transform.parent = box.transform;
                                ObjToMove.transform.DOLocalMove(Vector3.zero,0.2f).OnComplete(delegate()
								{ 
									AudioController.PlaySound(FruitFall,new Vector3(0f,0f,0f));
									// The item is removed only after it has settled at the box
									// centre and the fall sound has played.
									ObjToMove.GetComponent<ItemRef>().RemoveObj();
									Peppa.transform.DOMoveX(GetScreen.left-3,0.5f).SetDelay(0.2f).OnStart(delegate()
									{ 
										Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetBool("isStand",false);	
										Peppa.transform.FindChild("PeppaBody").gameObject.GetComponent<Animator>().SetTrigger("Go");	
									}).OnComplete(delegate()
										{
												PlayersObj.Remove(Peppa);
												// Deactivating the object returns it to the inactive
												// state that ActivatePeppa expects of pool objects.
												Peppa.SetActive(false);	
										});
								});
							}
						
						});
					});
				}
					
				});
		}else{
			print("ObjToMove = null");
		}
	}

	/// <summary>
	/// Checks the four neighbours (below, above, right, left) of Parent's cell and picks one
	/// uneaten fruit or veg item at random. It marks that item eated at once, so two callers cannot
	/// choose the same one. Returns null when no neighbour qualifies.
	/// </summary>
	public ItemRef GetNearFruit(ItemRef Parent){
		List<ItemRef> fruitsNear = new List<ItemRef> ();
		if(IsPositionFruit(Parent.IndexI+1,Parent.IndexJ) != null){
			fruitsNear.Add(IsPositionFruit(Parent.IndexI+1,Parent.IndexJ));
		}
		if(IsPositionFruit(Parent.IndexI-1,Parent.IndexJ) != null){
			fruitsNear.Add(IsPositionFruit(Parent.IndexI-1,Parent.IndexJ));
		}
		if(IsPositionFruit(Parent.IndexI,Parent.IndexJ+1) != null){
			fruitsNear.Add(IsPositionFruit(Parent.IndexI,Parent.IndexJ+1));
		}
		if(IsPositionFruit(Parent.IndexI,Parent.IndexJ-1) != null){
			fruitsNear.Add(IsPositionFruit(Parent.IndexI,Parent.IndexJ-1));
		}
		if(fruitsNear.Count > 0 ){
			int i = UnityEngine.Random.Range(0,fruitsNear.Count);
			fruitsNear[i].eated = true;
			print("Obj = "+ Parent.gameObject.name + " will eat " + fruitsNear[i].gameObject.name);
			return fruitsNear[i];
		}else{
			print("NoFruits Near " + Parent.gameObject.name);
			return null;
		}
	}

	/// <summary>
	/// Handles a drop on the wrong box. Fruit and veg play their Wrong animation, and a bad item's
	/// copy is destroyed. The error sound plays even when nothing is carried.
	/// </summary>
	public void WrongMove(){
		if(GetMovingObject() != null){
			GameObject moovingobj = GetMovingObject();
			print(moovingobj.name);
			ItemRef movingObjRef = moovingobj.GetComponent<ItemRef>();
            
            if (movingObjRef.type != ItemTypes.bad)
            {
				movingObjRef.FruitAnim.SetTrigger("Wrong");
			}
            else
            {
				Destroy(GetMovingCopy());
			}		
		}
		AudioController.PlaySound(WrongItem, new Vector3(0,0,0));
	}

	public void ShowExtraButtons(bool param){
	}

	/// <summary>
	/// Disables the animators when param is true and re-enables them when it is false, for every
	/// Animator under items, birds and walking players. Null item references are skipped.
	/// </summary>
	public void PauseAll(bool param){
		for(int i = 0; i<ItemReferenceOnScreen.Count;i++){
			if(ItemReferenceOnScreen[i] != null){
				if(ItemReferenceOnScreen[i].gameObject != null){
					Animator[] anims = ItemReferenceOnScreen[i].gameObject.GetComponentsInChildren<Animator>();
					foreach(Animator anim in anims){
						anim.enabled = !param;
					}
				}
			}
		}

		for(int i = 0; i<Birds.Count;i++){
			if(Birds[i].gameObject != null){
						Animator[] anims = Birds[i].gameObject.GetComponentsInChildren<Animator>();
				foreach(Animator anim in anims){
							anim.enabled = !param;
						}
					}
		}
		for(int i = 0; i<PlayersObj.Count;i++){
			if(PlayersObj[i].gameObject != null){
				Animator[] anims = PlayersObj[i].gameObject.GetComponentsInChildren<Animator>();
				foreach(Animator anim in anims){
					anim.enabled = !param;
				}
			}
		}
	}

	/// <summary>
	/// The overlay is activated before fading to half alpha in 0.5 s so the fade can be seen. When
	/// disabling, deactivation waits until the fade out ends.
	/// </summary>
	public void EnableFadePause(bool enable){
		float timer = 0.5f;
		if(enable){
			FadePause.SetActive(true);
			FadePause.GetComponent<SpriteRenderer>().DOFade(0.5f,timer).SetEase(Ease.InCirc);
		}else if(!enable){
			FadePause.GetComponent<SpriteRenderer>().DOFade(0f,timer).SetEase(Ease.InCirc).OnComplete(delegate()
			{ 
				FadePause.SetActive(false);
			});
		}
	}

	/// <summary>
	/// True only once items are spawning and LevelTimer has run out. The tutorial and level 1 never
	/// tick the timer, so they never end here.
	/// </summary>
	public bool IsGameOver(){
		if(Initialized && LevelTimer <= 0f){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Swap sort into descending order. Example: 10, 50, 30 becomes 50, 10, 30 at i=0, j=1, then
	/// 50, 30, 10 at i=1, j=2.
	/// </summary>
	public void SortScores(){
		int temp = 1;
		for(int i=0 ;i<Scores.Count-1;i++){
			for (int j = i+1 ;j<Scores.Count ;j++){
				if(Scores[i]<Scores[j]){
					temp = Scores[i];
					Scores[i] = Scores[j];
					Scores[j] = temp;
				}
			}
		}
	}

	/// <summary>
	/// Drifts right by CloudSpeed units per second, independent of frame rate. Past GetScreen.right
	/// it wraps to 2 units left of GetScreen.left.
	/// </summary>
	public void MoveCloud(GameObject thisCloud){
		Vector3 cloudPos = thisCloud.transform.position;
		cloudPos.x += CloudSpeed * Time.deltaTime; 

		if(cloudPos.x >= GetScreen.right){
			cloudPos.x = GetScreen.left-2;
		}
		thisCloud.transform.position = cloudPos;
	}


	/// <summary>
	/// Freezes the board, then records and shows the score table. Scores must already hold at least
	/// four entries, which LoadScores ensures with five, because after the current score is added
	/// the five labels read indices 0 to 4. The table slides in, then the menu and replay buttons
	/// slide in. The high score label and stars appear only if HighScore was set.
	/// </summary>
	public void GameOver(){
		EnableFadePause(true);
		PauseBtn.SetActive(false);
		for(int i = 0; i<Scores.Count;i++){
			print("Scores = "+Scores[i]);
		}
		PauseAll(true);
		TableOnScreen = true;
		DOTween.PauseAll();
		FadePause.GetComponent<SpriteRenderer>().DOPlay();
		CurrentScore = Score;
		for(int i = 0; i<Scores.Count;i++){
			// Example: with saved scores 50, 40, 30, 20, 10, a score of 15 beats 10 and sets
			// HighScore, but 5 does not.
			if(CurrentScore>Scores[i]){
				HighScore = true;
			}
		}
		// The list grows by one per game. SaveScores writes only the first five after sorting, so
		// the lowest entry is lost on the next LoadScores.
		Scores.Add(CurrentScore);
		SortScores();
		CurScore.text = CurrentScore.ToString();
		HighScore1.text = Scores[0].ToString();
		HighScore2.text = Scores[1].ToString();
		HighScore3.text = Scores[2].ToString();
		HighScore4.text = Scores[3].ToString();
		HighScore5.text = Scores[4].ToString();
	
		TimeGroup.SetActive(false);
		TableRec.transform.DOMoveY(0f,0.5f).OnComplete(delegate(){ 
			AudioController.PlaySound(WinningSound,new Vector3(0,0,0));
		  MenuBtn.transform.DOMoveX(GetScreen.left + 2f,0.5f);
		  ReplayBtn.transform.DOMoveX(GetScreen.right - 2f,0.5f).OnComplete(delegate()
			{ 
				if(HighScore){
					HighscoreLabel.SetActive(true);
					ScoreStars.Play();	
					ScoreStars.GetComponent<Renderer>().sortingLayerName = "Default";
					ScoreStars.GetComponent<Renderer>().sortingOrder = 6;
					HighscoreLabel.transform.DOScale(Vector3.one,2f).SetEase(Ease.OutBounce).OnComplete(delegate()
					{ 
					});
				}
			});
		});
		// Saving runs right away, before the table tweens finish.
		SaveScores();
	}


	/// <summary>
	/// Writes HardLevel, LaunchCount and the keys Score0 to Score4, using 0 for any missing slot.
	/// </summary>
	public void SaveScores(){
		PlayerPrefs.SetInt("HardLevel",HardLevel);
		PlayerPrefs.SetInt("LaunchCount",GameManager.Instance.LaunchCount);

		for(int i = 0; i< 5;i++){
			if(Scores.Count>i){
				PlayerPrefs.SetInt("Score"+i.ToString(),Scores[i]);
			}else{
				PlayerPrefs.SetInt("Score"+i.ToString(),0);
			}
		}
	}

	/// <summary>
	/// Reads LaunchCount and five scores. GetInt returns 0 for a key never saved, so a first run
	/// sees five zeros.
	/// </summary>
	public void LoadScores(){
		GameManager.Instance.LaunchCount = PlayerPrefs.GetInt("LaunchCount");
		Scores.Clear();
		for(int i = 0; i< 5;i++){
			Scores.Add(PlayerPrefs.GetInt("Score"+i.ToString()));
		}
	}

    /// <summary>
    /// Resets the round so Init can run again. It kills all DOTween tweens, returns the pause
    /// buffer to zero and hides the score table at y -11. It destroys the score labels, tutorial
    /// objects, player pool, items and birds. RightCount is zeroed before FillBasket so the basket
    /// empties, and TutorialObjcts becomes null, which is why Init creates a new array.
    /// </summary>
    public override void Release()
    {
        Vector3 Hide = TableRec.transform.position;
        PausePressed = false;
        RightCount = 0;
        FillBasket();
        if (MoovingCopy != null)
        {
            Destroy(MoovingCopy);
        }
        WellDoneScreenBool = false;
        Score = 0;
        FruitGethered = false;

        TimeSlide.value = 0f;
        DOTween.KillAll();
        animating = false;
        WellDone.SetActive(false);
        WellDoneNew.SetActive(false);
        PauseBuffer.transform.DOKill(true);
        PauseBuffer.transform.localPosition = Vector3.zero;
        print(" PauseBuffer");
        PauseBtn.GetComponent<SpriteRenderer>().sprite = PauseSprite;
        ScoreStars.Stop();
        Initialized = false;
        TutorialSet = false;
        TableOnScreen = false;
        TutorialDone = false;
        // This becomes the size of the first GenerateItems batch next round.
        ItemsPerMinute = 6;
        HighScore = false;
        Hide.y = -11f;
        Score = 0;
        TableRec.transform.position = Hide;
        HighscoreLabel.SetActive(false);
        BadGrassOnScreenCount = 0;
        BirdsOnScreenCount = 0;

        for (int i = 0; i < Adders.Count; i++)
        {
            Destroy(Adders[i]);
        }
        Adders.Clear();
        if (TutorialObjcts.Length > 0)
        {
            for (int i = 0; i < TutorialObjcts.Length; i++)
            {
                if (TutorialObjcts[i] != null)
                {
                    Destroy(TutorialObjcts[i]);
                }
            }
            TutorialObjcts = null;
        }

        for (int i = 0; i < PlayerPool.Count; i++)
        {
            Destroy(PlayerPool[i]);
        }
		PlayerPool.Clear();

        for (int i = 0; i < ItemsOnScreen.Count; i++)
        {
            Destroy(ItemsOnScreen[i]);
        }
        ItemReferenceOnScreen.Clear();
        ItemsOnScreen.Clear();

        for (int i = 0; i < Birds.Count; i++)
        {
            Destroy(Birds[i]);
        }
    }

	/// <summary>
	/// Tweens the basket fill to RightCount/NeedRightForLevel over 0.2 s; 3 of 15 gives 0.2. The
	/// shown settings never set the goal below 3, so the divisor is not zero.
	/// </summary>
	public void FillBasket(){
		float fill = (float)RightCount / NeedRightForLevel;
		print("BASKET Fill = " + fill + " Right " + RightCount + " Need=" + NeedRightForLevel );
		Basket.DOFillAmount(fill,0.2f);
		print(Basket.fillAmount);
	}
	/// <summary>
	/// Per-frame driver. While the game is running and not paused it updates labels and adds a bird
	/// every 4 s. It also moves clouds, ticks the level timer (not on level 1, not during the
	/// tutorial and not while FruitGethered is set), spawns items on AppearTimer and runs each
	/// item's Process. Once the game is over, GameOver runs a single time because it sets
	/// TableOnScreen.
	/// </summary>
	public override void Process()
    {
        if (!IsGameOver())
        {
			if (!PausePressed)
			{
				FruitsLeft.text = (NeedRightForLevel - RightCount).ToString();

				BirdTimer -= Time.deltaTime;
				if (BirdTimer <= 0)
				{
					BirdFly();
					BirdTimer = 4f;
				}
				foreach (GameObject cloud in Clouds)
				{
					MoveCloud(cloud);
				}
				ScoreText.text = Score.ToString();
				if (!FruitGethered && HardLevel != 1 && TutorialDone)
				{
					LevelTimer -= Time.deltaTime;
					// The slider shows the elapsed fraction: with 65 s per level and 13 s left,
					// the value is 1-13/65 = 0.8.
					TimeSlide.value = 1f - LevelTimer / TimePerLevel;
				}

				if (Initialized)
				{

					if (!WellDoneScreenBool)
					{
						AppearTimer -= Time.deltaTime;
						if (AppearTimer <= 0)
						{
							GenerateItems();
						}
					}
				}
				else if (TutorialSet && ItemReferenceOnScreen.Count <= 0 && !TutorialDone)
				{
					// The tutorial ends once TutorialSet is true and ItemReferenceOnScreen is
					// empty.
					FruitsLeftFinish();
				}
				// Go moove on screen items
				for (int i = 0; i < ItemReferenceOnScreen.Count; i++)
				{
					if (ItemReferenceOnScreen[i] != null)
					{
						ItemReferenceOnScreen[i].Process();
					}
				}
			}
          
        }
        else if (!TableOnScreen)
        {         
            GameOver();
        }
    }
}
