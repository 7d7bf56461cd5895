using UnityEngine;

/// <summary>
/// Splash screen controller. GameManager registers it as Scenes.Splash; nothing opens it yet.
/// </summary>
public class SplashController : BaseController
{
    public static SplashController Instance;

    void Awake()
    {
        Instance = this;
    }
}
