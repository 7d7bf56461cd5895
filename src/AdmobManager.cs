/*
 * Wraps the AdmobAd plugin so the game can request, show and hide one banner and one interstitial,
 * tracking each ad's state in private flags. Init reads a disable flag kept in PlayerPrefs; when
 * ads are on, it initialises the plugin with the current platform's unit IDs and starts both
 * loads. A show call made before its ad has arrived sets a pending flag. The AdmobAdAgent
 * callbacks subscribed in OnEnable then clear the loading flag, mark the ad ready and carry out
 * that pending show. A failed load retries at once while ads stay enabled, and a dismissed
 * interstitial starts loading the next one.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour {
    /// <summary>
    /// InitAdMob picks the Android or iOS pair of IDs from the running platform; on any other
    /// platform the plugin's Init is never called.
    /// </summary>
    public string BannerIdAndroid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public string InterstitialIdAndroid = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    public string BannerIdIOS = string.Empty;
    public string InterstitialIdIOS = string.Empty;
    /// <summary>
    /// Passed to LoadBannerAd on Android; on iOS BannerAdPosition is not used and the banner is
    /// placed at computed centre coordinates instead.
    /// </summary>
    public AdmobAd.BannerAdType BannerAdType;
    public AdmobAd.AdLayout BannerAdPosition;
    /// <summary>
    /// When set, every agent callback below prints a trace line naming itself.
    /// </summary>
    public bool debug;

    /// <summary>
    /// For each ad, Ready means a loaded ad is waiting and Loading means a request is out. Visible
    /// follows what the plugin reports as on screen. showIf... records a show that was asked for
    /// before the ad was ready.
    /// </summary>
    private bool _isInterstitialReady;
    private bool _isInterstitialLoading;
    private bool _isInterstitialVisible;
    private bool _showIfInterstitialReady;

    private bool _isBannerReady;
    private bool _isBannerLoading;
    private bool _isBannerVisible;
    private bool _showIfBannerReady;

    /// <summary>
    /// Kept as an int so it can be written directly to the AdmobDisabled PlayerPrefs key, where 1
    /// means disabled and any other value means enabled.
    /// </summary>
    private int _isAdvertsDisabled;

    /// <summary>
    /// Public read-only views of the flags; only this class's private setters change them.
    /// </summary>
    public bool isInterstitialReady {
        get { return _isInterstitialReady; }
        private set { _isInterstitialReady = value; }
    }

    public bool isInterstitialLoading {
        get { return _isInterstitialLoading; }
        private set { _isInterstitialLoading = value; }
    }

    public bool isInterstitialVisible {
        get { return _isInterstitialVisible; }
        private set { _isInterstitialVisible = value; }
    }

    public bool showIfInterstitialReady {
        get { return _showIfInterstitialReady; }
        private set { _showIfInterstitialReady = value; }
    }

    public bool isBannerReady {
        get { return _isBannerReady; }
        private set { _isBannerReady = value; }
    }

    public bool isBannerLoading {
        get { return _isBannerLoading; }
        private set { _isBannerLoading = value; }
    }

    public bool isBannerVisible {
        get { return _isBannerVisible; }
        private set { _isBannerVisible = value; }
    }

    public bool showIfBannerReady {
        get { return _showIfBannerReady; }
        private set { _showIfBannerReady = value; }
    }

    public bool isAdvertsDisabled {
        get { return _isAdvertsDisabled == 1; }
        private set { _isAdvertsDisabled = value ? 1 : 0; }
    }
    /// <summary>
    /// Only passed by reference to AdmobAdAgent.RetainGameObject; this class never reads it itself.
    /// </summary>
    private static bool _instanceFound;
    public static AdmobManager Instance = null;
    void Awake() {
        // The first manager becomes the shared Instance and survives scene loads; any later one
        // destroys its own GameObject.
        if (!Instance){
            Instance = this;
            DontDestroyOnLoad(this);
        }else{
            Destroy(gameObject);
            Debug.LogWarning("You have duplicate AdMob Managers in your scene!");
        }
        AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject, null);
        AdmobAd.Instance();
    }

    void OnEnable()
    {
        // Handlers are attached on enable and removed in OnDisable, so a disabled manager receives
        // no ad events and re-enabling does not subscribe twice.
        AdmobAdAgent.OnReceiveAd                        += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd                += OnFailedToReceiveAd;

        AdmobAdAgent.OnReceiveAdInterstitial            += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial    += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial        += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial        += OnDismissScreenInterstitial;
        
        AdmobAdAgent.OnAdShown                          += OnAdShown;
        AdmobAdAgent.OnAdHidden                         += OnAdHidden;

        AdmobAdAgent.OnLeaveApplicationInterstitial     += OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication                 += OnLeaveApplication;
    }
    void OnDisable()
    {
        AdmobAdAgent.OnReceiveAd                        -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd                -= OnFailedToReceiveAd;

        AdmobAdAgent.OnReceiveAdInterstitial            -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial    -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial        -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial        -= OnDismissScreenInterstitial;

        AdmobAdAgent.OnAdShown                          -= OnAdShown;
        AdmobAdAgent.OnAdHidden                         -= OnAdHidden;

        AdmobAdAgent.OnLeaveApplicationInterstitial     -= OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication                 -= OnLeaveApplication;
    }

    public void Init(bool showBanner = false, bool showInterstitial = false) {
        // On first run the key is missing, so it is created as 0 and ads start enabled; a stored 1
        // skips initialisation and all loading.
        if (PlayerPrefs.HasKey("AdmobDisabled")) {
            _isAdvertsDisabled = PlayerPrefs.GetInt("AdmobDisabled");
        } else {
            _isAdvertsDisabled = 0;
            PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
        }
        if (!isAdvertsDisabled) {
            InitAdMob();
            LoadBanner(showBanner);
            LoadInterstitial(showInterstitial);
        }
    }

    /// <summary>
    /// Only Android and iPhone players reach the plugin; in the editor and on other platforms this
    /// does nothing.
    /// </summary>
    public void InitAdMob() {
        if (Application.platform == RuntimePlatform.Android) {
            AdmobAd.Instance().Init(BannerIdAndroid, InterstitialIdAndroid);
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            AdmobAd.Instance().Init(BannerIdIOS, InterstitialIdIOS);
        }
    }

    public void LoadInterstitial(bool showInterstitial = false) {
        // No new request is sent while one is in flight or an ad is already waiting, so repeated
        // calls do not stack requests; the show request below is still honoured.
        if (!isInterstitialLoading && !isInterstitialReady) {
            AdmobAd.Instance().LoadInterstitialAd(true);
            isInterstitialLoading = true;
        }
        if (showInterstitial) {
            ShowInterstitial();
        }
    }

    public void ShowInterstitial() {
        // When nothing is ready, the request is parked in showIfInterstitialReady, and
        // OnReceiveAdInterstitial carries it out when the ad arrives.
        if (isInterstitialReady) {
            AdmobAd.Instance().ShowInterstitialAd();
        } else {
            showIfInterstitialReady = true;
        }
    }

    public void LoadBanner(bool showBanner = false) {
        if (!isBannerLoading && !isBannerReady) {
            if (Application.platform == RuntimePlatform.Android) {
                AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, true);
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                // Centres the banner. For example, with a 1920x1080 landscape screen and a 320x50
                // ad, the first argument is 1080*0.5-50*0.5 = 515 and the second is
                // 1920*0.5-320*0.5 = 800.
                Vector2 AdSize = AdmobAd.Instance().GetAdSizeInPixels(BannerAdType);
                AdmobAd.Instance().LoadBannerAd(BannerAdType, (int)(Screen.height * 0.5f - AdSize.y * 0.5f), (int)(Screen.width * 0.5f - AdSize.x * 0.5f), true);
            }
            isBannerLoading = true;
        }
        if (showBanner) {
            ShowBanner();
        }
    }

    public void ShowBanner() {
        // As with the interstitial, a banner that is not yet loaded is shown later, from
        // OnReceiveAd.
        if (isBannerReady) {
            AdmobAd.Instance().ShowBannerAd();
        } else {
            showIfBannerReady = true;
        }
    }

    public void HideBanner() {
        // Clearing showIfBannerReady stops a pending banner from popping up when a load that is
        // still running completes after the hide.
        isBannerVisible = false;
        showIfBannerReady = false;
        AdmobAd.Instance().HideBannerAd();
    }

    public void RefreshBanner() {
        AdmobAd.Instance().RefreshBannerAd();
    }

    /// <summary>
    /// Ready is cleared, so the next LoadBanner asks for a new banner.
    /// </summary>
    public void DestroyBanner() {
        isBannerReady = false;
        AdmobAd.Instance().DestroyBannerAd();
    }

    public void DisableAllAds() {
        // The choice is written to PlayerPrefs, so Init skips loading on later launches too; the
        // ready and loading flags are left untouched.
        AdmobAd.Instance().DisableAd();
        isAdvertsDisabled = true;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }

    public void EnableAllAds() {
        // Nothing here requests a new ad; a following Init or Load call is needed to fetch one.
        AdmobAd.Instance().EnableAd();
        isAdvertsDisabled = false;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }

    /// <summary>
    /// The banner is marked ready and no longer loading, so LoadBanner skips a request only while
    /// it stays ready.
    /// </summary>
    void OnReceiveAd() {
        if (debug) {
            print(GetType().ToString() + " - OnReceiveAd() Fired.");
        }
        isBannerReady = true;
        isBannerLoading = false;
        // A show that was asked for during loading is carried out now, and the request is then
        // cleared so it fires only once.
        if (showIfBannerReady) {
            ShowBanner();
            showIfBannerReady = false;
        }
    }

    void OnFailedToReceiveAd(string error) {
        if (debug) {
            print(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + error);
        }
        isBannerLoading = false;
        // Retries immediately and passes on any pending show so that it survives the retry; with
        // ads disabled, loading simply stops here.
        if (!isAdvertsDisabled) {
            LoadBanner(showIfBannerReady);
        }
    }

    void OnAdShown() {
        if (debug) {
            print(GetType().ToString() + " - OnAdShown() Fired.");
        }
        isBannerVisible = true;
    }

    void OnAdHidden() {
        if (debug) {
            print(GetType().ToString() + " - OnAdHidden() Fired.");
        }
        isBannerVisible = false;
    }

    void OnLeaveApplication() {
        if (debug) {
            print(GetType().ToString() + " - OnLeaveApplication() Fired.");
        }
        // A banner click that takes the user out of the app is logged to GoogleAnalytics as a
        // click event.
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks", "Banner clicked", "", 0);
    }

    void OnReceiveAdInterstitial() {
        if (debug) {
            print(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
        }
        isInterstitialReady = true;
        isInterstitialLoading = false;
        if (showIfInterstitialReady) {
            ShowInterstitial();
            showIfInterstitialReady = false;
        }
    }

    /// <summary>
    /// Retries straight away, but only while ads are on, and keeps any pending show request alive
    /// for the next load.
    /// </summary>
    void OnFailedToReceiveAdInterstitial(string error) {
        if (debug) {
            print(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + error);
        }
        isInterstitialLoading = false;
        if (!isAdvertsDisabled) {
            LoadInterstitial(showIfInterstitialReady);
        }
    }

    void OnPresentScreenInterstitial() {
        if (debug) {
            print(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
        }
        // Once an interstitial is on screen it is used up, so ready is cleared; the replacement is
        // requested when it is dismissed.
        isInterstitialReady = false;
        isInterstitialVisible = true;
    }

    void OnDismissScreenInterstitial() {
        if (debug) {
            print(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
        }
        isInterstitialVisible = false;
        // Loading right after dismissal keeps a fresh interstitial waiting for the next
        // ShowInterstitial.
        LoadInterstitial();
    }

    void OnLeaveApplicationInterstitial() {
        if (debug) {
            print(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
        }
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks", "Interstitial clicked", "", 0);
    }
}
