/*
 * Plays the menu scenes, 0 for the main menu, 1 for level select and 2 for the garage, by pressing
 * their shown buttons and running frames. It then checks the loaded scene, saved PlayerPrefs,
 * which locks and dialogs are shown, texts, ad state and the logged store links.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuShowsTheBannerThatGameplayHides()
    {
        Load(0);
        // The main menu must show the banner and the gameplay scene must hide it again.
        Assert.True(AdmobAd.Instance().bannerShown);
        Load(3);
        Assert.False(AdmobAd.Instance().bannerShown);
    }

    [Fact]
    public void MainMenuPlaysAndOpensTheStore()
    {
        Load(0);
        Press("MoreApps");
        Press("Feedback");
        Assert.Contains("open URL: https://", log.ToString());
        Assert.Contains("open URL: market://", log.ToString());
        Press("Play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectShowsAnAdAndLocksFromUnlockLevelNo()
    {
        // Play does not reset this count, so it is read before loading and must rise by exactly
        // one.
        int ads = ChartBoostAndroid.interstitialsShown;
        Load(1);
        Assert.Equal(ads + 1, ChartBoostAndroid.interstitialsShown);
        // Cleared prefs leave only level 1 open; unlocklevelno 3 opens up to level 3.
        Assert.False(Shown("Lock1"));
        Assert.True(Shown("Lock2"));
        PlayerPrefs.SetInt("unlocklevelno", 3);
        Load(1);
        Assert.False(Shown("Lock3"));
        Assert.True(Shown("Lock4"));
    }

    [Fact]
    public void OpenLevelFillsTheLoadingBarThenLoadsTheGarage()
    {
        Load(1);
        Press("Level1");
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.True(Shown("Loading"));
        // Right after the press the bar must be only partly filled, and 2.5 s later the garage,
        // scene 2, is loaded.
        Assert.InRange(Obj("LoadingBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.01f, 0.5f);
        Engine.Run(2.5f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LockedLevelShowsTheTypedLockDialogAndBackGoesToTheMenu()
    {
        Load(1);
        Press("Level2");
        // levelno stays 0 from cleared prefs, since a locked level is not opened.
        Assert.Equal(0, PlayerPrefs.GetInt("levelno"));
        Assert.True(Shown("LockDialog"));
        string first = Text("LockText");
        Engine.Run(5);
        // The lock message types itself out: after five seconds it must be longer and start with
        // what was shown first.
        Assert.True(first.Length < Text("LockText").Length && Text("LockText").StartsWith(first));
        Press("OK");
        Assert.False(Shown("LockDialog"));
        Press("Back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GarageCyclesVehiclesWithWrapAroundAndShowsLocks()
    {
        PlayerPrefs.SetInt("cash", 500);
        Load(2);
        Assert.Equal("500", Text("Cash"));
        Assert.False(Shown("Lock"));
        Press("Next");
        Assert.True(Shown("Bus1") && Shown("Lock") && Shown("Buy"));
        Assert.Equal("1000", Text("Price"));
        // Two more Next presses wrap past the last vehicle to Bus0, and Prev wraps back to Bus2 at
        // 3000, saved as vehicle 2.
        Press("Next");
        Press("Next");
        Assert.True(Shown("Bus0"));
        Assert.False(Shown("Buy"));
        Press("Prev");
        Assert.True(Shown("Bus2") && !Shown("Bus0"));
        Assert.Equal("3000", Text("Price"));
        Assert.Equal(2, PlayerPrefs.GetInt("vehicle"));
    }

    [Fact]
    public void BuyNeedsEnoughCash()
    {
        PlayerPrefs.SetInt("cash", 999);
        Load(2);
        Press("Next");
        Press("Buy");
        // 999 is one short of Bus1's 1000, so nothing is spent; with 1500 the purchase leaves 500.
        Assert.Equal(999, PlayerPrefs.GetInt("cash"));
        Assert.True(Shown("Lock"));
        PlayerPrefs.SetInt("cash", 1500);
        Press("Buy");
        Assert.Equal("500", Text("Cash"));
        Assert.False(Shown("Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle1lock"));
    }

    [Fact]
    public void GaragePlaysOnlyAnUnlockedVehicle()
    {
        Load(2);
        Press("Next");
        Press("Play");
        // Play on the locked Bus1 must stay in scene 2; after Prev back to Bus0, Play loads scene
        // 3.
        Assert.Equal(2, Application.loadedLevel);
        Press("Lock");
        Assert.True(Shown("LockedDialog"));
        Press("OK");
        Assert.False(Shown("LockedDialog"));
        Press("Prev");
        Press("Play");
        Assert.Equal(3, Application.loadedLevel);
        Load(2);
        Press("Back");
        Assert.Equal(1, Application.loadedLevel);
    }
}
