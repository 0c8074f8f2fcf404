/*
 * Checks store billing, a paid no-ads surviving a restart, Facebook login with the friends
 * ranking, and flows started by ads. Buy taps a product's button by its path in the purchase form,
 * and Rows reads each Ranking cell as "rank name score" so whole tables can be compared.
 * Billing.PayNextPurchase marks one product as paid, and purchases without it must grant nothing.
 * The login tests call SignInService.LogOut at their start and end, so each one begins and leaves
 * signed out.
 */
using System;
using System.Linq;
using Facebook.Unity;
using SUIFW;
using Stores;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Seven product ids. The first test buys each of them once, without payment.
    /// </summary>
    private static readonly string[] Products =
        { "no_ads", "unlock_animals", "unlock_accessories", "unlock_tails", "small_coins", "bundle_coins", "chest_coins" };

    /// <summary>Taps the store's purchase button of that product (each sits under a node named as the product).</summary>
    private static void Buy(Game game, string product)
    {
        Engine.Click(game.Form<BaseUIForm>("InternalPurchase").transform.Find("context2/" + product + "/btn").gameObject);
        // The short wait lets the purchase result apply before the asserts read the saved data.
        game.Run("wait 0.1");
    }

    /// <summary>The Ranking form's rows as "rank name score".</summary>
    private static string[] Rows(Game game) =>
        game.Form<UI_Interface_Ranking>("Ranking").rank_root.GetComponentsInChildren<UI_InterfaceCell_Ranking>()
            .Select(c => c.transform.Find("t_rank").GetComponent<UnityEngine.UI.Text>().text + " "
                + c.transform.Find("t_name").GetComponent<UnityEngine.UI.Text>().text + " "
                + c.transform.Find("t_score").GetComponent<UnityEngine.UI.Text>().text).ToArray();

    [Fact]
    public void AStorePurchaseGrantsOnlyWhenTheBillingPays()
    {
        using var game = new Game();
        game.Home().Run("tap btn_store");
        int heroes = Game.Core._archivedData_Skin._unlockHeroList.Count;
        foreach (string product in Products) Buy(game, product);
        // None of the unpaid purchases changed the coins, the unlocked heroes or the no-ads flag,
        // and no reward popup opened.
        Assert.Equal(1000, Game.Saved._totalMoney);
        Assert.Equal(heroes, Game.Core._archivedData_Skin._unlockHeroList.Count);
        Assert.False(GL_IAP_Logic._instance._isNoAds);
        Assert.False(game.IsOpen("PopGoodReward"));

        Billing.PayNextPurchase("small_coins");
        Buy(game, "small_coins");

        // The paid small_coins purchase adds 3000 coins, from 1000 to 4000, and shows the reward
        // popup over the store.
        Assert.Equal(4000, Game.Saved._totalMoney);
        Assert.Equal("PopGoodReward", game.Top);
        game.Run("tap btn_back");
        Assert.Equal("InternalPurchase", game.Top);
    }

    [Fact]
    public void PaidNoAdsIsKeptAcrossARestart()
    {
        using var game = new Game();
        game.Home().Run("tap btn_store");
        Billing.PayNextPurchase("no_ads");
        Buy(game, "no_ads");

        game.Restart();

        Assert.True(GL_IAP_Logic._instance._isNoAds);
        // After Restart, the no-ads flag is still set, and hero 12 is unlocked as well.
        Assert.True(GL_SkinManager._instance.GetHeroData(12)._isUnlock);
    }

    [Fact]
    public void TheFirstFacebookLoginShowsTheRewardThenTheRankingLaterLoginsTheRanking()
    {
        SignInService.LogOut();
        // FB_FRIENDS lists the friends as id:name pairs. Their scores, 40 and 25, are uploaded
        // before login.
        Environment.SetEnvironmentVariable("FB_FRIENDS", "a:Ann,b:Bob");
        using var game = new Game();
        GL_ServerCommunication._instance.UploadScore("a", 40);
        GL_ServerCommunication._instance.UploadScore("b", 25);
        game.Home().Run("tap btn_items", "tap btn_connect");
        Assert.Equal("FBReward", game.Top);
        // The first login clears the first-login flag and shows the reward.
        Assert.False(Game.Saved._isFirstLoginFB);
        game.Run("wait 1");
        Assert.NotNull(Program.FindOpenNode("reward"));

        game.Run("tap btn_back", "wait 0.5");
        Assert.Equal("Ranking", game.Top);
        // The player's own row with 0 sorts below both friends.
        Assert.Equal(new[] { "1 Ann 40", "2 Bob 25", "3 Player 0" }, Rows(game));
        Environment.SetEnvironmentVariable("FB_FRIENDS", null);

        game.Run("tap btn_back");
        Dz_FB_View._instance.LogoutFB();
        // A later login goes straight to Ranking and skips the reward.
        game.Run("tap btn_items", "tap btn_connect", "wait 0.5");
        Assert.Equal("Ranking", game.Top);
        Assert.False(game.IsOpen("FBReward"));
        SignInService.LogOut();
    }

    [Fact]
    public void ABestScoreSettledByAGameReachesTheRanking()
    {
        SignInService.LogOut();
        using var game = new Game();
        // Printed captures all output of the run, so it can be checked for errors afterwards.
        string printed = Game.Printed(() =>
        {
            // Logged in and the ranking loaded, then a classic run that falls off at the third jump.
            game.Home().Run("tap btn_items", "tap btn_connect", "tap btn_back", "wait 0.5", "tap btn_back");
            game.Run("tap btn_classic", "tap btn_click", "wait 2", "touch right", "wait 1", "touch right", "wait 1", "touch right", "wait 2");
            Assert.True(game.IsOpen("Relive"));
            game.Run("tap root", "wait 0.5");
            Assert.True(game.IsOpen("Settlement"));
            game.Run("tap root", "wait 0.5", "tap btn_items", "wait 0.5");
        });
        int best = Game.Saved._bestScore;
        Assert.True(best > 0);
        Assert.Equal("Ranking", game.Top);
        // With no friends listed, the ranking holds only the player's row, with the saved best
        // score.
        Assert.Equal(new[] { "1 Player " + best }, Rows(game));
        Assert.DoesNotContain("Error:", printed);
        SignInService.LogOut();
    }

    [Fact]
    public void TheGoldModeAdFromStartStartsGoldMode()
    {
        using var game = new Game();
        // The ad starts gold mode directly, in its pre-start state with the countdown shown.
        game.Home().Run("tap btn_speed", "tap btn_click", "wait 2");
        Assert.Equal(EGameMode.Gold, GL_Game._instance.GameMode);
        Assert.Equal(EGameState.BeforeGame, GL_Game._instance.GameState);
        Assert.Equal("Gaming", game.Top);
        Assert.NotNull(Program.FindOpenNode("root_countBackTime"));
    }

    [Fact]
    public void TheWheelsGiftAdSpinsItWithoutItsPrice()
    {
        using var game = new Game();
        game.Home();
        game.Run("tap btn_wheel", "tap btn_ad", "wait 4.5");
        // The ad spin records one reward for the day, takes no coins and leaves the wheel closed.
        Assert.Single(Game.Saved._theDayGainReward);
        Assert.True(Game.Saved._totalMoney >= 1000);
        Assert.False(GL_WheelSurf._instance.IsShowWheelSurf);
    }
}
