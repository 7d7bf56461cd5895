/*
 * Covers advertising, billing, rating, store links and the app lifecycle by reading the tagged
 * [ad], [billing] and [url] lines in Run's output and the manager singletons' flags.
 * PlaygroundAndBack is a reusable round trip from the menu into the playground and back, ending
 * with the menu settled. StartWith saves preferences before Start. Tests that need several
 * launches repeat that round trip or restart with quit and Start.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    /// <summary>
    /// Play, wait, back to pause, back to the menu, then five seconds so the menu is ready for the
    /// next step.
    /// </summary>
    static readonly string[] PlaygroundAndBack = { "tap PlayBtn", "wait 3", "back", "wait 1", "back", "wait 5" };

    /// <summary>Starts with these values saved.</summary>
    void StartWith(params (string key, int value)[] saved)
    {
        foreach ((string key, int value) in saved)
        {
            Save(key, value);
        }
        Start();
    }

    [Fact]
    public void EnteringThePlaygroundShowsAnInterstitialAtMostEveryNinetySeconds()
    {
        // Rated already, so no rate dialog covers the menu on the fifth launch.
        StartWith(("LaunchCount", 3), ("need_ask", 0));
        // Two round trips inside roughly the first half minute allow only one interstitial; 80
        // seconds later the next entry shows one again.
        string early = Run("wait 5") + Run(PlaygroundAndBack) + Run(PlaygroundAndBack);
        string late = Run("wait 80", "tap PlayBtn", "wait 3");

        Assert.Equal(1, early.Split("[ad] interstitial shown").Length - 1);
        Assert.Contains("[ad] interstitial shown", late);
    }

    [Fact]
    public void TurnedOffAdsStayOffAtTheNextStart()
    {
        // Only the saved AdmobDisabled value is set, and it alone keeps every [ad] line away.
        StartWith(("AdmobDisabled", 1));

        Assert.DoesNotContain("[ad]", Run("wait 5", "tap PlayBtn", "wait 3"));
    }

    [Fact]
    public void PurchaseAndNoAdsAskTheStoreWhichAnswersNotPaidAndNothingChanges()
    {
        Start();
        string asked = Run("wait 5", "tap PurchaceBtn", "tap NoAdsHippo");

        // Both buttons ask the store and each time hear not paid, so ads stay on and the button
        // keeps its place and scale.
        Assert.Equal(2, asked.Split("[billing] admob: not paid").Length - 1);
        Assert.False(AdmobManager.Instance.isAdvertsDisabled);
        Assert.Contains("PurchaceBtn: position (7.8, -4.2, 0) scale (0.6, 0.6, 1)", Run("show PurchaceBtn"));
    }

    [Fact]
    public void APaidPurchaseTurnsAdsOffHidesThePurchaseButtonAndIsKeptAfterARestart()
    {
        Start();
        // SetPaidForTests makes the store answer paid, so the purchase tap turns ads off and hides
        // the button.
        BillingManager.Instance.SetPaidForTests(true);
        Assert.Contains("[ad] ads turned off", Run("wait 5", "tap PurchaceBtn"));
        Assert.Contains("PurchaceBtn: not on screen", Run("show PurchaceBtn"));

        Run("quit");
        Start();
        Assert.DoesNotContain("[ad]", Run("wait 5"));
        Assert.Contains("PurchaceBtn: not on screen", Run("show PurchaceBtn"));
    }

    [Fact]
    public void FromTheFifthLaunchTheMenuAsksLaterAsksAgainRateNowOpensTheStoreAndNeverAsksAgain()
    {
        // With 4 saved, the first playground entry is the fifth launch, so the dialog only appears
        // on returning to the menu afterwards.
        StartWith(("LaunchCount", 4));
        Assert.Contains("dialog: not on screen", Run("wait 5", "show dialog"));
        Assert.Contains("dialog: position", Run(PlaygroundAndBack) + Run("show dialog"));
        // RateLater hides the dialog until the next return; RateNow opens the store page, and the
        // dialog stays away from then on, even after a restart.
        Assert.Contains("dialog: not on screen", Run("tap RateLater", "show dialog"));
        Assert.Contains("dialog: position", Run(PlaygroundAndBack) + Run("show dialog"));

        Assert.Contains("[url] market://details?id=com.example.garden", Run("tap RateNow"));
        Assert.Contains("dialog: not on screen", Run(PlaygroundAndBack) + Run("show dialog"));
        Run("quit");
        Start();
        Assert.Contains("dialog: not on screen", Run("wait 5", "show dialog"));

        // RateBtn opens the same store page directly, with no billing call.
        string rate = Run("tap RateBtn");
        Assert.Contains("[url] market://details?id=com.example.garden", rate);
        Assert.DoesNotContain("[billing]", rate);
    }

    [Fact]
    public void OtherGamesOpensThePublishersStorePage()
    {
        Start();
        Assert.Contains("[url] market://search?q=pub:", Run("wait 5", "tap OtherGamesBtn"));
    }

    [Fact]
    public void TheBackgroundStopsTheClockAndQuittingSavesWhatPlaySet()
    {
        StartWith(("LaunchCount", 3), ("HardLevel", 2));
        // In the background the timer stays exactly where it was; once back in the foreground it
        // counts down again.
        Run("wait 5", "tap PlayBtn", "wait 2", "background");
        float clock = PlaygroundController.Instance.LevelTimer;
        Run("wait 10");
        Assert.Equal(clock, PlaygroundController.Instance.LevelTimer);
        Run("foreground", "wait 1");
        Assert.True(PlaygroundController.Instance.LevelTimer < clock);

        Run("quit");
        Start();
        Run("wait 1");
        // The single playground entry on top of the saved 3 is kept as 4 after quitting.
        Assert.Equal(4, GameManager.Instance.LaunchCount);
    }

    [Fact]
    public void ADestroyedBannerLoadsAgainAndArrives()
    {
        Start();
        Run("wait 1");
        AdmobManager.Instance.DestroyBanner();

        // Printed captures what a direct LoadBanner call prints; 0.1 seconds later the banner
        // reports ready.
        Assert.Contains("[ad] banner load", Printed(() => AdmobManager.Instance.LoadBanner()));
        Run("wait 0.1");
        Assert.True(AdmobManager.Instance.isBannerReady);
    }

    [Fact]
    public void LoadInterstitialAdLoadsAnInterstitialNotABanner()
    {
        Start();
        Run("wait 1");
        // Both ads used up, so a banner load would print too.
        AdmobManager.Instance.DestroyBanner();
        AdmobManager.Instance.ShowInterstitial();
        // Only the interstitial load may print here, with no banner line.
        string printed = Printed(() => ManagerGoogle.Instance.LoadInterstitialAd());

        Assert.Contains("[ad] interstitial load", printed);
        Assert.DoesNotContain("banner", printed);
    }
}
