using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void AfterTheFadeTheMenuShowsWithThePlayButtonAndAdsAndAnalyticsAreSetUp()
    {
        Start();
        // Both commands run in one call, so the returned text holds the button state and the
        // analytics and ad lines asserted below.
        string shown = Run("wait 5", "show PlayBtn");

        Assert.Equal(GameManager.Scenes.Menu, GameManager.Instance.gSceneName);
        Assert.Contains("PlayBtn: position (-2.78, 0, 0) scale (1.1, 1.1, 1)", shown);
        Assert.Contains("[analytics] event StartApplication", shown);
        Assert.Contains("[ad] interstitial load", shown);
        // A separate later Run checks the fade overlay is gone once the menu shows.
        Assert.Contains("fadeScreen: not on screen", Run("show fadeScreen"));
    }
}
