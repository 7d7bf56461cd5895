/*
 * Acts as the app's central controller. On start it initializes shared subsystems, registers each
 * screen controller's root object with its Init, Release and Process callbacks, hides them all,
 * and after half a second transitions to the menu. Screen changes go through LayoutTransition: the
 * overlay fades in, the current screen and the shared input, transition and audio state are
 * released, the target is activated and initialized, and then the overlay fades out. gSceneName
 * and gLayout change only inside that transition, and while gLoading is set, Update skips input,
 * the Escape key and the active screen's Process callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using AdmobAdLib;
using DG.Tweening;
using DG.Tweening.Core;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last GameManager to wake is the one other components reach.
    /// </summary>
    public static GameManager Instance;

    public bool gPaused;
    /// <summary>
    /// Set at the start of LayoutTransition and cleared only after the new screen's fade-out
    /// completes.
    /// </summary>
    public bool gLoading;

    public AudioSource peppaAudioSource;
    public AudioSource dadAudioSource;
    public AudioSource georgeAudioSource;
    public int LaunchCount;

    /// <summary>
    /// Init adds only Menu, Playground and Splash, and LayoutTransition indexes this map directly,
    /// so a transition target must be one of those.
    /// </summary>
    public Dictionary<Scenes, SceneReference> tLayouts;

    /// <summary>
    /// None marks that no screen is shown yet, which makes the first LayoutTransition skip the
    /// fade-in and release step.
    /// </summary>
    public Scenes gSceneName;
    /// <summary>
    /// Starts as an empty SceneReference with a null Process, so Update runs no screen logic until
    /// the first transition.
    /// </summary>
    public SceneReference gLayout;

    /// <summary>
    /// Full-screen overlay that SceneTransition fades; it is active whenever a screen is being
    /// swapped.
    /// </summary>
    public GameObject fadeScreen;
    /// <summary>
    /// Duration in seconds of one fade, so a full screen change takes about twice this.
    /// </summary>
    public float fadeTime = 0.5f;

    private string TrojanDate = "8/5/2015 01:01:00 PM";
    private float click_time = 0;

    public bool IsPeppaTime()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            return false;
        }

        double date = DateTime.Parse(TrojanDate, CultureInfo.InvariantCulture).Ticks;
        double now = DateTime.Now.Ticks;

        if (date > now)
        {
            return false;
        }

        return true;
    }

    void Awake()
    {
        Instance = this;
    }

	void Start ()
    {
        Init();

        DOVirtual.DelayedCall(0.5f, () =>
        {
            LayoutTransition(Scenes.Menu);
        });

        GoogleAnalytics.Instance.LogEvent("StartApplication", "StartApplication", string.Empty, 0);
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so for Scenes each of the five
    /// indices 0 to 4 is equally likely.
    /// </summary>
    public static T GetRandomEnum<T>()
    {
        Array values = Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }

    public enum Scenes { None, Menu, Playground, Splash, HowToPlay };

    /// <summary>
    /// Dictionary.Add throws if the same scene is registered twice.
    /// </summary>
    void AddLauyout(Scenes scene, BaseController layout)
    {
        tLayouts.Add(scene,new SceneReference(layout.self,new Callback(layout.Init),new Callback(layout.Release),new Callback(layout.Process)));
    }

    void Init()
    {
        GTransitions.Init();
        AudioController.Init();

        DOTween.Init(true, true, LogBehaviour.Verbose).SetCapacity(200, 10);

        tLayouts = new Dictionary<Scenes, SceneReference>();
        AddLauyout(Scenes.Menu, MenuController.Instance);
        AddLauyout(Scenes.Playground, PlaygroundController.Instance);
        AddLauyout(Scenes.Splash, SplashController.Instance);
        // Must run after tLayouts is filled; it leaves only the overlay visible until the first
        // transition.
        PrepareLayouts();

        gSceneName = Scenes.None;
        gLayout = new SceneReference();

        Languages.Instance.Init();
        InputManager.Instance.Init();
        ManagerGoogle.Instance.Init();
        LanguageAudio.Instance.Init();

        PlaygroundController.Instance.LoadScores();
    }

    void PrepareLayouts()
    {
        //Hide all scenes
        foreach (var p in tLayouts)
        {
            SceneReference scene = p.Value;
            scene.reference.SetActive(false);
        }
        fadeScreen.SetActive(true);
    }

    /// <summary>
    /// Any callback may be null, and callers check before invoking it.
    /// </summary>
    public class SceneReference
    {
        public SceneReference(GameObject _reference = null, Callback _Init = null, Callback _Release = null, Callback _Process = null)
        {
            reference = _reference;
            Init = _Init;
            Release = _Release;
            Process = _Process;
        }

        public GameObject reference;

        public Callback Init;
        public Callback Release;
        public Callback Process;
    }
    
    public void Pause(bool pause)
    {
    }

    public void ExitGame()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }

    public void OnApplicationPause(bool pause) 
    {
        // Stops scaled time while the app is paused and restores normal speed on resume.
        Time.timeScale = pause ? 0 : 1;
    }

    public void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// On the playground with no table shown, the first press pauses and a press while paused
    /// returns to the menu. gSceneName stays Playground until the fade completes, so the Menu check
    /// below does not also fire on that press.
    /// </summary>
    public void LayoutBack()
    {
        if (gSceneName == Scenes.Playground && PlaygroundController.Instance.TableOnScreen == false)
        {
            if (PlaygroundController.Instance.PausePressed == false)
            {
                PlaygroundController.Instance.Pause();
            }
            else
            {
                LayoutTransition(Scenes.Menu);
            }
        }
        if (gSceneName == Scenes.Menu)
        {
            ExitGame();
        }
    }

    /// <summary>
    /// Opening fades the overlay out and deactivates it before the callback. Closing activates the
    /// overlay first so it is visible while it fades in. The callback may be null.
    /// </summary>
    public void SceneTransition(bool open, Callback callback)
    {
        if (open)
        {
            Callback callbackOpen = new Callback(()=>
            {
                fadeScreen.SetActive(false);
                if (callback != null)
                {
                    callback();
                }
            });

            GEffects.Fade(fadeScreen, fadeTime, 1, 0, 0, null, callbackOpen);
        }
        else
        {
            fadeScreen.SetActive(true);
            GEffects.Fade(fadeScreen, fadeTime, 0, 1, 0, null, callback);
        }
    }

    public void LayoutTransition(Scenes to)
    {
        gLoading = true;
        // Runs while the overlay is still opaque, so the target's Init happens out of sight before
        // the fade-out and before gLoading clears.
        Callback StartLayout = new Callback(() => {
            SceneReference next = tLayouts[to];
            gSceneName = to;
            gLayout = next;
            next.reference.SetActive(true);
            if (next.Init != null)
            {
                next.Init();
            }

            GoogleAnalytics.Instance.LogScreen(gSceneName.ToString());

            SceneTransition(true,new Callback(()=>
            {
                gLoading = false;
            }));
        });

        // Every scene except None first fades in the overlay and releases the current screen
        // before StartLayout.
        switch (gSceneName)
        {
            default:
                SceneReference scene = tLayouts[gSceneName];
                SceneTransition(false, new Callback(() =>
                {
                    if (scene.Release != null)
                    {
                        scene.Release();
                    }
                    scene.reference.SetActive(false);

                    // Input focus, transitions and audio are reset between screens so nothing
                    // carries over, and GC.Collect runs while the overlay is opaque.
                    InputManager.Instance.Release();
                    GTransitions.Release();
                    AudioController.Release();
                    GC.Collect();

                    StartLayout();
                }));
                break;
            case Scenes.None:
                StartLayout();
                break;
        }
    }

    void Update()
    {
        // Runs even while gLoading is set, unlike the rest of Update.
        GTransitions.Update();

        if (!gLoading)
        {
            InputManager.Instance.Process();

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                LayoutBack();
            }

            if (gLayout.Process != null)
            {
                gLayout.Process();
            }
        }
    }
}
