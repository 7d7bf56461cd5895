// Stand-in for the AdMob plug-in (AdmobAd, AdmobAdAgent): the ad network is not rebuilt. Each
// call prints "[ad] ..."; a load is answered with a fill on the next frame through the matching
// AdmobAdAgent event, and a shown interstitial is dismissed on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdmobAdLib
{
}

public class AdmobAd
{
    public enum BannerAdType { Banner_320x50 }
    public enum AdLayout { Bottom_Centered }

    private static AdmobAd instance;
    private bool interstitialLoaded;
    private bool bannerLoaded;

    static AdmobAd()
    {
        Engine.Cleared += () => instance = null;
    }

    public static AdmobAd Instance()
    {
        if (instance == null)
        {
            instance = new AdmobAd();
        }
        return instance;
    }

    public void Init(string bannerId, string interstitialId)
    {
        Debug.Log("[ad] init banner " + bannerId + ", interstitial " + interstitialId);
    }

    public void LoadInterstitialAd(bool load)
    {
        Debug.Log("[ad] interstitial load");
        AdmobAdAgent.NextFrame(() =>
        {
            interstitialLoaded = true;
            AdmobAdAgent.OnReceiveAdInterstitial?.Invoke();
        });
    }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded)
        {
            return;
        }
        interstitialLoaded = false;
        Debug.Log("[ad] interstitial shown");
        AdmobAdAgent.OnPresentScreenInterstitial?.Invoke();
        AdmobAdAgent.NextFrame(() =>
        {
            Debug.Log("[ad] interstitial closed");
            AdmobAdAgent.OnDismissScreenInterstitial?.Invoke();
        });
    }

    public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide)
    {
        LoadBanner(type + " at " + layout);
    }

    public void LoadBannerAd(BannerAdType type, int top, int left, bool hide)
    {
        LoadBanner(type + " at " + left + "," + top);
    }

    void LoadBanner(string where)
    {
        Debug.Log("[ad] banner load " + where);
        AdmobAdAgent.NextFrame(() =>
        {
            bannerLoaded = true;
            AdmobAdAgent.OnReceiveAd?.Invoke();
        });
    }

    public Vector2 GetAdSizeInPixels(BannerAdType type)
    {
        return new Vector2(320, 50);
    }

    public void ShowBannerAd()
    {
        if (bannerLoaded)
        {
            Debug.Log("[ad] banner shown");
            AdmobAdAgent.OnAdShown?.Invoke();
        }
    }

    public void HideBannerAd()
    {
        Debug.Log("[ad] banner hidden");
        AdmobAdAgent.OnAdHidden?.Invoke();
    }

    public void RefreshBannerAd()
    {
        Debug.Log("[ad] banner refreshed");
    }

    public void DestroyBannerAd()
    {
        bannerLoaded = false;
        Debug.Log("[ad] banner destroyed");
    }

    public void DisableAd()
    {
        Debug.Log("[ad] ads turned off");
    }

    public void EnableAd()
    {
        Debug.Log("[ad] ads turned on");
    }
}

/// <summary>
/// The plug-in's events, raised on the frame after the request, by a hidden behaviour.
/// </summary>
public class AdmobAdAgent : MonoBehaviour
{
    public static Action OnReceiveAd;
    public static Action<string> OnFailedToReceiveAd;
    public static Action OnReceiveAdInterstitial;
    public static Action<string> OnFailedToReceiveAdInterstitial;
    public static Action OnPresentScreenInterstitial;
    public static Action OnDismissScreenInterstitial;
    public static Action OnAdShown;
    public static Action OnAdHidden;
    public static Action OnLeaveApplicationInterstitial;
    public static Action OnLeaveApplication;

    private static AdmobAdAgent agent;
    private static List<Action> queued = new List<Action>();

    static AdmobAdAgent()
    {
        Engine.Cleared += () =>
        {
            queued.Clear();
            OnReceiveAd = null;
            OnFailedToReceiveAd = null;
            OnReceiveAdInterstitial = null;
            OnFailedToReceiveAdInterstitial = null;
            OnPresentScreenInterstitial = null;
            OnDismissScreenInterstitial = null;
            OnAdShown = null;
            OnAdHidden = null;
            OnLeaveApplicationInterstitial = null;
            OnLeaveApplication = null;
        };
    }

    public static void RetainGameObject(ref bool found, GameObject owner, Action onRetained)
    {
        found = true;
        if (onRetained != null)
        {
            onRetained();
        }
    }

    internal static void NextFrame(Action action)
    {
        if (agent == null)
        {
            agent = new GameObject("[AdmobAd]").AddComponent<AdmobAdAgent>();
        }
        queued.Add(action);
    }

    void Update()
    {
        Action[] now = queued.ToArray();
        queued.Clear();
        foreach (Action action in now)
        {
            action();
        }
    }
}
