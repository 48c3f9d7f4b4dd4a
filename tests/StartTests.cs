/*
 * Launches the game in each edition and follows a player from the loading screen through home,
 * settings, shop, the challenge list and a first match. It checks the printed lines tagged
 * "screen:", "platform:", "item", "text" and "music:", and the engine's state. Output builds up
 * across the Launch and Do calls within a test. A test that needs only one run's part therefore
 * cuts it out with Substring from an earlier length.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, tried as a player would: each test builds the scene that example/ builds, with its
/// own fresh saved-data file, and reads what the player would see.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void LoadingScreenLeavesForHome()
    {
        string o = Launch(eEXTERNAL_Build_Type.Free);
        // Positions in the output check the order of events. Hiding the banner and showing the
        // loading screen both come before platform initialization, which comes before home. The
        // whole output is passed as the assert message so that a failure shows it.
        int loading = o.IndexOf("screen: LoadingScreen");
        int hide = o.IndexOf("platform: Hide_Banner_Ads");
        int init = o.IndexOf("platform: Initialize");
        int home = o.IndexOf("screen: HomeScreenButton");
        Assert.True(hide >= 0 && hide < init && loading >= 0 && loading < init && init < home, o);
        // A fresh save puts Avatar1 on the home avatar button.
        Assert.Contains("item AvtarButton [Avatar1]", Screen(o, "HomeScreenButton"));
        Assert.Contains("music: gui_music", o);
    }

    /// <summary>
    /// Each row gives an edition and whether home shows Remove Ads, Unlock All, and both
    /// Achievement and More Games. Free shows all of them, Premium drops only Remove Ads, and
    /// Custom shows none, yet every edition keeps Play.
    /// </summary>
    [Theory]
    [InlineData(eEXTERNAL_Build_Type.Free, true, true, true)]
    [InlineData(eEXTERNAL_Build_Type.Premium, false, true, true)]
    [InlineData(eEXTERNAL_Build_Type.Custom, false, false, false)]
    public void HomeShowsTheEditionsButtons(eEXTERNAL_Build_Type edition, bool removeAds, bool unlockAll, bool extras)
    {
        string home = Screen(Launch(edition), "HomeScreenButton");
        Assert.Equal(removeAds, home.Contains("item RemoveAdsButton"));
        Assert.Equal(unlockAll, home.Contains("item UnlockAllChallengeButton"));
        // The newline after Achievement stops a longer item name that starts with Achievement from
        // counting.
        Assert.Equal(extras, home.Contains("item Achievement\n") && home.Contains("item MoreGamesButton"));
        Assert.Contains("item Play", home);
    }

    [Fact]
    public void HomeButtonsSendRequestsAndOpenScreens()
    {
        string o = Launch(eEXTERNAL_Build_Type.Free, "click Achievement", "click MoreGamesButton");
        Assert.Contains("platform: Show_Achievement", o);
        Assert.Contains("platform: MoreGames", o);
        o = Do("click Play", "wait 1.5", "back", "wait 1.5");
        Assert.Contains("screen: ChallengeListScreen", o);
        // Each round trip out and back adds one more home screen line, so the count climbs to 2, 3
        // and then 4.
        Assert.Equal(2, Count(o, "screen: HomeScreenButton\n"));
        o = Do("click Setting", "wait 1", "back", "wait 1");
        Assert.Contains("item Sound_0", Screen(o, "SettingScreen"));
        Assert.Equal(3, Count(o, "screen: HomeScreenButton\n"));
        o = Do("click Shop", "wait 1.5", "click ShopBackButton", "wait 1");
        Assert.Contains("text CoinText:", Screen(o, "ShopScreen"));
        Assert.Contains("screen: ShopPlayerOptionScreen", o);
        Assert.Equal(4, Count(o, "screen: HomeScreenButton\n"));
    }

    [Fact]
    public void BackOnHomeQuits()
    {
        Launch(eEXTERNAL_Build_Type.Free);
        // Back on home ends the run. Host.Run returns false, the engine records a quit request,
        // and the platform is told to quit.
        Assert.False(Host.Run("back"));
        Assert.True(Engine.QuitRequested);
        Assert.Contains("platform: ApplicationQuit", output.ToString());
    }

    [Fact]
    public void PlayChallengerOne()
    {
        // On a fresh save only challenger 1 is open. It has no Locked1 item, Locked2 to Locked10
        // all appear, and clicking challenger 2 opens no match screen.
        string list = Screen(Launch(eEXTERNAL_Build_Type.Free, "click Play", "wait 1.5"), "ChallengeListScreen");
        Assert.Contains("text SetText1: 1", list);
        Assert.DoesNotContain("Locked1\n", list);
        for (int n = 2; n <= 10; n++)
            Assert.Contains("item Locked" + n + "\n", list);
        Assert.DoesNotContain("screen: PlayerVsAIScreen", Do("click Challenge2button", "wait 1"));
        string o = Do("click Challenge1button", "wait 1");
        Assert.Contains("item AIImage [ai_Ray]", Screen(o, "PlayerVsAIScreen"));
        // After the versus screen, the game area shows both images and zero points. One more wait
        // spawns the training ball, which the show command then lists.
        string game = Screen(Do("wait 1.5"), "GameAreaScreenAids");
        Assert.Contains("item PlayerImage [Avatar1]", game);
        Assert.Contains("item AIImage [ai_Ray]", game);
        Assert.Contains("text PlayerPoints: 0", game);
        Assert.Contains("text AIPoints: 0", game);
        Do("wait 1.5");
        Assert.NotNull(GameObject.Find("trainingBall(Clone)"));
        Assert.Contains("ball (", Do("show"));
    }

    [Fact]
    public void FirstLaunchSavesAndLaterLaunchReadsBack()
    {
        Launch(eEXTERNAL_Build_Type.Free);
        // firstTime is 0 after the first launch and 1 after a later one. The first launch writes
        // the defaults: 2000 coins, image index 0, sound and effects on, challenger 0 stored as
        // "2" and challenger 9 as "0".
        Assert.Equal(0, DataSaveDevice.instance.firstTime);
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerImageIndex"));
        Assert.Equal("Sound_1", PlayerPrefs.GetString("SoundValue"));
        Assert.Equal("Sfx_1", PlayerPrefs.GetString("SfxValue"));
        Assert.Equal("2", PlayerPrefs.GetString("challengerData.challengerstat0"));
        Assert.Equal("0", PlayerPrefs.GetString("challengerData.challengerstat9"));
        // These edits are flushed with Save so the relaunch reads them back. Image index 2 shows
        // as Avatar3, "1" reads as defeated, "2" as firstTimeWin, and Sound_0 keeps the menu music
        // off.
        PlayerPrefs.SetInt("TotalCoin", 750);
        PlayerPrefs.SetInt("PlayerImageIndex", 2);
        PlayerPrefs.SetString("SoundValue", "Sound_0");
        PlayerPrefs.SetString("challengerData.challengerstat0", "1");
        PlayerPrefs.SetString("challengerData.challengerstat1", "2");
        PlayerPrefs.Save();

        int first = output.ToString().Length;
        string o = Launch(eEXTERNAL_Build_Type.Free).Substring(first);
        Assert.Equal(1, DataSaveDevice.instance.firstTime);
        Assert.Equal(750, PlayerScript.instance.TotalCoin);
        Assert.Equal("Avatar3", PlayerScript.instance.GetPlayerImage().name);
        Assert.Equal(ChallengerStatus.challengerStatusData.challengerStat.defeated, ChallengerStatus.instance.challengerData[0].challengerstat);
        Assert.Equal(ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin, ChallengerStatus.instance.challengerData[1].challengerstat);
        Assert.DoesNotContain("music: gui_music", o);
    }
}
