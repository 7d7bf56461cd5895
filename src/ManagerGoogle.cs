/*
 * Wraps the billing and AdMob managers. Init maps products, starts billing and ads, and hides the
 * purchase button if adverts are already disabled. After that, the show methods do nothing once
 * ads are disabled.
 */
using AdmobAdLib;
using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{
    public static ManagerGoogle Instance;
    public GameObject purchase_btn;

    private float last_time;
    /// <summary>
    /// Minimum number of seconds between interstitial ads.
    /// </summary>
    private const float bannertime = 90;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        // Starting at minus the interval lets the first interstitial show at once: at Time.time 0,
        // 0 − (−90) = 90 meets the threshold.
        last_time = -bannertime;
        BillingManager.Instance.MapSKU();
        BillingManager.Instance.Init();
        AdmobManager.Instance.Init(false,false);
        if (AdmobManager.Instance.isAdvertsDisabled)
        {
            purchase_btn.SetActive(false);
        }
    }

    public void InitFacebook()
    {
    }

    private void FacebookPost()
    {
    }

    public void FacebookButton()
    {
    }

    public void LoadInterstitialAd()
    {
        AdmobManager.Instance.LoadInterstitial(false);
    }

    public void ShowFullscreenBanner()
    {
        if (IsAdmobDisabled() == false)
        {
            float timeNow = Time.time;
            // For example, after an ad at 30 s, a call at 100 s gives 70 < 90 and is skipped,
            // while a call at 120 s shows an ad. Only a shown ad resets the timer.
            if (timeNow - last_time >= bannertime)
            {
                last_time = timeNow;
                AdmobManager.Instance.ShowInterstitial();
            }
        }
    }

    public void HideSmallBanner()
    {
        AdmobManager.Instance.HideBanner();
    }

    public void ShowSmallBanner()
    {
        if (IsAdmobDisabled() == false)
        {
            AdmobManager.Instance.ShowBanner();

        }
    }

    public void DisableAdmob()
    {
        AdmobManager.Instance.DisableAllAds();
        // With ads removed, there is nothing left to purchase, so the button is hidden.
        purchase_btn.SetActive(false);
    }

    public bool IsAdmobDisabled()
    {
        return AdmobManager.Instance.isAdvertsDisabled;
    }
}
