/*
 * Drives the game with scripted clicks and waits, then checks the player's paddle, avatar and
 * sound choices in the printed output and in the game's singletons. Each test makes a choice, then
 * calls Launch again to show that the saved data kept it.
 */
using Xunit;

/// <summary>
/// Paddles in the shop, the avatar and the sound settings, each kept after a relaunch.
/// </summary>
public class PlayerChoiceTests : GameTest
{
    const eEXTERNAL_Build_Type Free = eEXTERNAL_Build_Type.Free;

    [Fact]
    public void APaddleIsBoughtOnlyWithEnoughCoinsAndABoughtOneIsSelected()
    {
        // PaddleBuyButton3 is clicked first to show that an unaffordable buy leaves the starting
        // coins untouched. Buying paddle 2 then brings the total down to 500.
        Launch(Free, "click Shop", "wait 1.5", "click PaddleBuyButton3", "wait 0.1");
        Assert.Equal(Scene.StartCoins, PlayerScript.instance.TotalCoin);
        string o = Do("click PaddleBuyButton2", "wait 0.1");
        Assert.Contains("text CoinText: 500", o);
        Assert.Contains("text BuyText2: Select", o);
        // A second click on a paddle already bought selects it, which sets the speed factor to 55.
        Do("click PaddleBuyButton2", "wait 0.1");
        Assert.Equal(55, PlayerScript.instance.SpeedFactor);

        string shop = Screen(Launch(Free, "click Shop", "wait 1.5"), "ShopPlayerOptionScreen");
        // The trailing newline stops "Select" from also matching "Selected".
        Assert.Contains("text BuyText1: Select\n", shop);
        Assert.Contains("text BuyText2: Selected\n", shop);
        Assert.Contains("text BuyText3: Buy\n", shop);
        Assert.Equal(500, PlayerScript.instance.TotalCoin);
    }

    [Fact]
    public void AChosenAvatarShowsAtHomeAndIsKept()
    {
        string o = Launch(Free, "click AvtarButton", "wait 1.5", "click Avatar3", "click BackButton", "wait 1.5");
        Assert.Contains("item AvtarButton [Avatar3]", Screen(o, "HomeScreenButton"));
        Assert.Contains("item AvtarButton [Avatar3]", Screen(Launch(Free), "HomeScreenButton"));
    }

    [Fact]
    public void MusicAndEffectsSwitchOffAndOnAndAreKept()
    {
        Launch(Free, "click Setting", "wait 1.5");
        Assert.EndsWith("music: stopped\nsound: button\n", Do("click Sound_0"));
        // Do returns the whole output so far, so a length equal to the one before the click means
        // that switching effects off printed nothing.
        int before = output.ToString().Length;
        Assert.Equal(before, Do("click Sfx_0").Length);
        Assert.EndsWith("music: gui_music\n", Do("click Sound_1"));
        // Music is left off before the relaunch. The new run's output, cut from the saved length,
        // must then lack the menu music.
        Do("click Sound_0");

        before = output.ToString().Length;
        string o = Launch(Free, "click Setting", "wait 1.5").Substring(before);
        Assert.DoesNotContain("music: gui_music", o);
        Assert.EndsWith("sound: button\n", Do("click Sfx_1"));
    }
}
