/*
 * Exercises in-app purchases in the Free edition. NativePlatform.PayPurchases decides whether a
 * purchase request is answered as paid, and most tests then relaunch to check that the result was
 * saved. Paid coin packs raise the total, while Remove Ads and Unlock All remove their own
 * buttons. An unpaid answer leaves coins, buttons and locks as they were.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Coin packs, Remove Ads and Unlock All: the platform stand-in answers unpaid unless the test
/// itself sets it to pay.
/// </summary>
public class StoreTests : GameTest
{
    const eEXTERNAL_Build_Type Free = eEXTERNAL_Build_Type.Free;

    [Fact]
    public void EachPaidCoinPackAddsItsCoinsAndTheShopShowsTheTotal()
    {
        NativePlatform.PayPurchases = true;
        Launch(Free, "click Shop", "wait 1.5", "click shopmoreCoin", "wait 1.5");
        int total = Scene.StartCoins;
        // Each pack button is named after its coin count, and the shop's last line must show the
        // running total. The first buy adds 2000 to the start coins, the next another 5000, and so
        // on.
        foreach (int pack in new[] { 2000, 5000, 12000, 25000, 60000, 75000 })
        {
            total += pack;
            Assert.EndsWith("ShopScreen: text CoinText: " + total + "\n", Do("click BuyButton" + pack + "Coin", "wait 0.1"));
        }
        // After the relaunch the saved total is the start coins plus 179000, the sum of all six
        // packs.
        Launch(Free);
        Assert.Equal(total, PlayerScript.instance.TotalCoin);
    }

    [Fact]
    public void PaidRemoveAdsHidesTheButtonPicksTheAdFreeGameAndHidesTheCoinsScreensText()
    {
        NativePlatform.PayPurchases = true;
        Launch(Free, "click RemoveAdsButton");
        Assert.Null(GameObject.Find("RemoveAdsButton"));
        // The newline makes this match GameAreaScreen alone, not GameAreaScreenAids, so the
        // ad-free game area is the one reached.
        Assert.Contains("screen: GameAreaScreen\n", Do("click Play", "wait 1.5", "click Challenge1button", "wait 3"));

        string o = Launch(Free, "click Shop", "wait 1.5", "click shopmoreCoin", "wait 1.5");
        Assert.DoesNotContain("item RemoveAdsButton", Screen(o, "HomeScreenButton"));
        Assert.DoesNotContain("RemoveAdsText", Screen(o, "BuyMoreCoinsScreen"));
    }

    [Fact]
    public void PaidUnlockAllMakesEveryChallengerPlayableAndHidesTheButton()
    {
        NativePlatform.PayPurchases = true;
        Launch(Free, "click UnlockAllChallengeButton");
        Assert.Null(GameObject.Find("UnlockAllChallengeButton"));

        string o = Launch(Free, "click Play", "wait 1.5");
        Assert.DoesNotContain("item UnlockAllChallengeButton", Screen(o, "HomeScreenButton"));
        // No Locked item remains, and the last challenger, number 10, now opens its match screen.
        Assert.DoesNotContain("item Locked", Screen(o, "ChallengeListScreen"));
        Assert.Contains("screen: PlayerVsAIScreen", Do("click Challenge10button", "wait 1"));
    }

    [Fact]
    public void AnUnpaidAnswerChangesNothing()
    {
        string o = Launch(Free, "click RemoveAdsButton", "click UnlockAllChallengeButton",
            "click Shop", "wait 1.5", "click shopmoreCoin", "wait 1.5", "click BuyButton2000Coin");
        // Each of the three requests is logged with a false answer: two non-consumable and one
        // consumable.
        Assert.Contains("platform answers InAppNonConsumable 1: false", o);
        Assert.Contains("platform answers InAppNonConsumable 2: false", o);
        Assert.Contains("platform answers InAppConsumable 1: false", o);
        Assert.Equal(Scene.StartCoins, PlayerScript.instance.TotalCoin);
        Assert.Contains("RemoveAdsText", Screen(o, "BuyMoreCoinsScreen"));
        Assert.False(ChallengerStatus.instance.DisableUnlockAllChallengeButton());
    }
}
