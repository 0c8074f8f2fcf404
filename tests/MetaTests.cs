/*
 * Each test starts a fresh game in its own save folder and drives it through host commands such as
 * taps and waits, direct clicks on list cells, and calls into the game's singletons. The asserts
 * check the game's state, its saved archive and the forms that are open. Several tests call
 * Restart, or NextDay, which ends in one, so that they read back only what was written to the save
 * files. Coin amounts are traced from the 1000 coins a new save starts with.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Onboarding, dressing, boxes, draws, sign-in and quests.</summary>
public class MetaTests
{
    static ArchivedData_Skin Skin => Game.Core._archivedData_Skin;

    static int Money => Game.Saved._totalMoney;

    /// <summary>
    /// Looks only among the nodes of open forms, so a button on a closed form is not found here.
    /// </summary>
    static Button Button(string node) => Program.FindOpenNode(node).GetComponent<Button>();

    // A tap on the i-th cell of a list, then a frame.
    static void Pick(Game game, GameObject list, int i)
    {
        // The index counts a list's cells in child order, so cell 0 of the edit lists is the
        // random cell.
        Engine.Click(list.transform.GetChild(i).gameObject);
        // After the click, 0.03 s of game time runs, so frame-driven updates happen before the
        // next assert.
        game.Run("wait 0.03");
    }

    // The saved sign-in date moves back a day and the game starts again.
    static void NextDay(Game game)
    {
        // Putting yesterday's date into the saved sign-in record makes the next start count as a
        // new day.
        DateTime d = DateTime.Now.AddDays(-1);
        SSignInData s = Game.Saved._signInData;
        (s._timeYear, s._timeMonth, s._timeDay) = (d.Year, d.Month, d.Day);
        // The date has to be written to the save file before the restart, because only the save
        // files survive it.
        Game.Core.SaveData_Character();
        game.Restart();
    }

    [Fact]
    public void UserPolicyPlayNeedsBothConsentsThenCloses()
    {
        using var game = new Game();
        Assert.Equal("UserPolicy", game.Top);
        // btn_c2 is tapped twice and ends as it began; btn_c3 is tapped once. The asserts then
        // need one more tap on btn_c3 before play is enabled.
        game.Run("tap btn_c2", "tap btn_c3", "tap btn_c2");
        Assert.False(Button("btn_play").interactable);
        game.Run("tap btn_play");
        Assert.True(game.IsOpen("UserPolicy"));            // refused with a box off
        game.Run("tap btn_c3");
        Assert.True(Button("btn_play").interactable);
        // btn_c1 opens a view in which btn_play is no longer among the open nodes. btn_back
        // returns to the policy, where play now closes it.
        game.Run("tap btn_c1");
        Assert.Null(Program.FindOpenNode("btn_play"));
        game.Run("tap btn_back", "tap btn_play");
        Assert.False(game.IsOpen("UserPolicy"));
    }

    [Fact]
    public void TutorialHandsOpenTheFreeGoldRunThenStepThroughTheHints()
    {
        using var game = new Game();
        // Home already tapped step_0. After the restart the next tutorial hand, step_1, is the one
        // offered.
        game.Home().Restart();
        game.Run("tap step_1");
        Assert.Equal(EGameMode.Gold, GL_Game._instance.GameMode);
        Assert.True(game.IsOpen("Gaming"));

        // A second restart shows step_2 this time. Its tap brings step_3, and steps 3 to 5 then
        // end the tutorial with a saved count of 6.
        game.Restart();
        game.Run("tap step_2");
        Assert.NotNull(Program.FindOpenNode("step_3"));
        game.Run("tap step_3", "tap step_4", "tap step_5");
        Assert.False(game.IsOpen("Tutorial"));
        Assert.Equal(6, Game.Saved._tutorialCount);
    }

    [Fact]
    public void ANewDayRenewsDailyQuestsOneDayCountsAndTheWheel()
    {
        using var game = new Game();
        game.Home();
        // One spin of the wheel is started and settled today, so the wheel has something to renew.
        GL_WheelSurf._instance.UI_StartWheelSurf(false);
        GL_WheelSurf._instance.UI_SettleWheelSurf();
        // Adding money raises the record of quest 601, as the assert below shows. The renewal has
        // to reset that record too.
        Game.Core.AddMoney(300);
        Game.Core._archivedData_Task._dailyTaskList.ForEach(t => t._value = 1);
        Game.Core.SaveData_Task();
        Assert.True(GL_TaskSystem._instance._normalTaskList.Single(t => t._taskSimpleData._id == 601).TaskRecordNumber_Actually > 0);

        NextDay(game);
        // Read after the new day: three fresh daily quests at zero, quest 601 back to zero, the
        // wheel offered again with no reward marked as cashed, and the sign-in form on top.
        Assert.Equal(3, GL_TaskSystem._instance._dailyTaskList.Count);
        Assert.All(GL_TaskSystem._instance._dailyTaskList, t => Assert.Equal(0, t.TaskRecordNumber_Actually));
        Assert.Equal(0, GL_TaskSystem._instance._normalTaskList.Single(t => t._taskSimpleData._id == 601).TaskRecordNumber_Actually);
        Assert.True(GL_WheelSurf._instance.IsShowWheelSurf);
        Assert.DoesNotContain(GL_WheelSurf._instance._rewardList, r => r._isCashing);
        Assert.Equal("SignIn7Days", game.Top);
    }

    [Fact]
    public void AfterSevenSignInsANewDayStillRenewsButTheSignInButtonHides()
    {
        using var game = new Game();
        game.Home();
        // The count of 7 is never saved here. It reaches the save file through the
        // SaveData_Character call inside NextDay.
        Game.Saved._signInData._yetSignInNumber = 7;
        GL_WheelSurf._instance.UI_StartWheelSurf(false);
        NextDay(game);
        Assert.True(GL_WheelSurf._instance.IsShowWheelSurf);
        Assert.False(game.IsOpen("SignIn7Days"));
        Assert.Null(Program.FindOpenNode("btn_signIn7"));
    }

    [Fact]
    public void PickingAHeroCapAndTrailWearsAndSavesThem()
    {
        using var game = new Game();
        game.Home();
        GL_SkinManager._instance.UnlockHero(5, true);
        GL_SkinManager._instance.UnlockDecorate(2, true);
        GL_SkinManager._instance.UnlockTrail(1, true);
        // The edit list runs: the random cell, hero 0 at cell 1, hero 5 at cell 2, then the locked
        // heroes. Unlocking hero 5 wore it, so the first tap on cell 1 moves to hero 0.
        game.Run("tap btn_me", "tap Cell_EditRole(Clone) 1", "tap Cell_EditRole(Clone) 1");  // cells: random, owned (0, 5), locked
        GameObject list = game.Form<UI_Interface_EditRole>("EditRole")._context;
        Toggle[] cells = list.GetComponentsInChildren<Toggle>();
        Assert.Same(cells[1], cells.Single(t => t.isOn));       // hero 5 (worn on unlocking) is off, a second tap keeps it on
        game.Run("tap btn_capEdit");
        // In the cap list, cell 1 is cap 0.
        Pick(game, list, 1);
        game.Run("tap btn_tailEdit");
        Pick(game, list, 0);                                // random among owned trails

        game.Restart();
        // A worn hero 0 and cap 0 are saved as 0. The trail is saved as -1, which goes with the
        // random cell. After the restart the trail actually worn is one of the owned trails.
        Assert.Equal((0, 0, -1), (Skin._skinHeroIndex, Skin._skinCapIndex, Skin._skinHeadIndex));
        Assert.Equal(EHeroType.None, GL_Character._instance._hero.HeroType);
        Assert.Equal(0, GL_SkinManager._instance._curSkinCapIndex);
        Assert.Contains(GL_SkinManager._instance._curSkinTrailIndex, Skin._unlockHeadList);
    }

    [Fact]
    public void BuyingACapOrTrailTakesItsPriceAndIsRefusedBeyondTheCoins()
    {
        using var game = new Game();
        game.Home();
        game.Run("tap btn_me", "tap btn_capEdit");
        GameObject list = game.Form<UI_Interface_EditRole>("EditRole")._context;
        // Cell 2 is cap 1, priced at 500. The starting 1000 coins cover it, so buying leaves 500
        // and cap 1 is both unlocked and worn.
        Pick(game, list, 2);                                // cells: random, owned (0), locked (1: 500 coins, 2: 1000)
        Assert.True(Button("btn_buy").interactable);
        game.Run("tap btn_buy");
        Assert.Equal(500, Money);
        Assert.Equal((1, 1), (Skin._unlockCapList.Last(), Skin._skinCapIndex));

        // Cap 2 costs 1000, more than the 500 left. The buy button is greyed, and a tap on it
        // changes neither the coins nor the list.
        Pick(game, list, 3);                                // cap 2
        Assert.False(Button("btn_buy").interactable);
        game.Run("tap btn_buy");
        Assert.DoesNotContain(2, Skin._unlockCapList);
        Assert.Equal(500, Money);

        game.Run("tap btn_tailEdit");
        // Trail 1 takes the last 500 coins, leaving 0. Trails are kept in _unlockHeadList.
        Pick(game, list, 2);                                // trail 1, 500 coins
        game.Run("tap btn_buy");
        Assert.Equal(0, Money);
        Assert.Contains(1, Skin._unlockHeadList);
    }

    [Fact]
    public void ALockedHeroIsTriedByAnAdButNotOwned()
    {
        using var game = new Game();
        game.Home();
        game.Run("tap btn_me");
        // With no extra hero unlocked, cell 2 is hero 1.
        Pick(game, game.Form<UI_Interface_EditRole>("EditRole")._context, 2);   // hero 1, locked
        Assert.True(Button("btn_hero_trial").interactable);
        // The ad trial makes the character play as hero 1, whose type is AddCap. The saved hero
        // index stays 0, and hero 1 is not added to the owned list.
        game.Run("tap btn_hero_trial");
        Assert.Equal(EHeroType.AddCap, GL_Character._instance._hero.HeroType);
        Assert.Equal(0, Skin._skinHeroIndex);
        Assert.DoesNotContain(1, Skin._unlockHeroList);
    }

    [Fact]
    public void AStartedBoxTimerMakesTheBoxOpenableWhenItsTimeIsUp()
    {
        using var game = new Game();
        game.Home();
        // The first argument of GameSettlement yields one wooden box, as the 60 s timer below
        // bears out.
        GL_BoxSystem._instance.GameSettlement(1, 0, 0);
        game.Run("tap btn_me", "tap btn_boxEdit", "tap btn_box_unlock");
        GL_Box box = GL_BoxSystem._instance._boxList.Single();
        Assert.Equal(EBoxState.Opening, Game.Saved._boxSimpleData[0]._boxState);
        Assert.Equal(60, box._uiShowTime);                  // wooden row: 60 s

        // This moves the saved open time 60 s earlier, the box's whole wait. The next frame then
        // finds the timer due and shows the open button.
        Game.Saved._boxSimpleData[0]._openTime -= 60;
        game.Run("wait 0.1");
        Assert.Equal(EBoxState.CanOpen, box.BoxState);
        Assert.NotNull(Program.FindOpenNode("btn_box_open"));
    }

    [Fact]
    public void AnAdSkipsARunningBoxTimer()
    {
        using var game = new Game();
        game.Home();
        // Here the box comes from the third argument of GameSettlement.
        GL_BoxSystem._instance.GameSettlement(0, 0, 1);
        game.Run("tap btn_me", "tap btn_boxEdit", "tap btn_box_unlock", "tap btn_box_ad");
        Assert.Equal(EBoxState.CanOpen, Game.Saved._boxSimpleData[0]._boxState);
        Assert.NotNull(Program.FindOpenNode("btn_box_open"));
    }

    [Fact]
    public void OpeningABoxPaysAPrizeOfItsTableRowAndDropsTheBox()
    {
        using var game = new Game();
        game.Home();
        GL_BoxSystem._instance.GameSettlement(1, 0, 0);
        GL_BoxSystem._instance.UI_UnlockBox(0);
        // The timer is started in code and backdated by its full 60 s, so the form opens the box
        // at once.
        Game.Saved._boxSimpleData[0]._openTime -= 60;
        game.Run("tap btn_me", "tap btn_boxEdit", "tap btn_box_open");
        Assert.Equal("BoxReward", game.Top);
        game.Run("tap btn_back");

        Assert.Empty(GL_BoxSystem._instance._boxList);
        Assert.Empty(Game.Saved._boxSimpleData);
        // A wooden box pays one prize, either a trail or a cap with id 1 or 2. Ids of 0 are left
        // out, because they are owned from the start.
        int[] won = Skin._unlockHeadList.Concat(Skin._unlockCapList).Where(id => id > 0).ToArray();
        Assert.True(won.Length == 1 && won[0] is 1 or 2); // wooden row: trail or cap 1-2

        foreach (int id in new[] { 1, 2 }) { GL_SkinManager._instance.UnlockTrail(id, true); GL_SkinManager._instance.UnlockDecorate(id, true); }
        GL_BoxSystem._instance.GameSettlement(1, 0, 0);
        // Setting the state directly skips the timer for this second box.
        GL_BoxSystem._instance._boxList[0].BoxState = EBoxState.CanOpen;
        int money = Money;
        game.Run("tap btn_boxEdit", "tap btn_box_open");
        // With every possible prize owned, the box pays 1000 coins instead.
        Assert.Equal("+1000", game.Text("t_compensation"));   // every prize owned: coins instead
        game.Run("tap btn_back");
        Assert.Equal(money + 1000, Money);
    }

    [Fact]
    public void TheLuckDrawTakesItsRisingCostAndPaysAGoldBoxPrize()
    {
        using var game = new Game();
        game.Home();
        game.Run("tap btn_me", "tap btn_luckDraw");
        Assert.Equal("1000", game.Text("t_cost"));
        // The first draw costs 1000, all the coins there are. The reward form appears after 4.5 s
        // of game time.
        game.Run("tap btn_draw");
        Assert.Equal(0, Money);
        game.Run("wait 4.5");
        Assert.Equal("BoxReward", game.Top);
        game.Run("tap btn_back");

        Assert.Equal(1, Game.Saved._slotsIndex);
        // The sum across the three owned lists now counts the one prize, added to the items owned
        // from the start.
        Assert.Equal(4, Skin._unlockHeadList.Count + Skin._unlockCapList.Count + Skin._unlockHeroList.Count);
        Assert.Equal("2000", game.Text("t_cost"));
        // The second draw costs 2000 and there are 0 coins, so the button is greyed.
        Assert.False(Button("btn_draw").interactable);
        // Tapping the greyed button draws nothing: the slot index stays 1. The back tap still
        // closes the form.
        game.Run("tap btn_draw", "wait 4.5", "tap btn_back");  // greyed: no draw, and the form still closes
        Assert.Equal(1, Game.Saved._slotsIndex);
        Assert.False(game.IsOpen("LuckDraw"));
    }

    [Fact]
    public void TheLuckyWheelSpinsOnceADayForItsPrice()
    {
        using var game = new Game();
        game.Home();
        game.Run("tap btn_wheel");
        Assert.Equal("300", game.Text("t_go"));
        game.Run("tap btn_go");
        // A spin takes 300 of the 1000 coins.
        Assert.Equal(700, Money);
        game.Run("wait 4.5");
        // With seed 1 the wheel lands on reward 1. Its prize is the one wooden box checked below.
        Assert.Equal(1, Game.Saved._theDayGainReward.Single());  // seed 1: a wooden box
        Assert.True(GL_WheelSurf._instance._rewardList[1]._isCashing);
        Assert.Equal("BoxReward", game.Top);
        Assert.Equal(EItemQuality.Wooden, GL_BoxSystem._instance._boxList.Single().BoxType);

        // A second spin on the same day takes no coins and gains no second reward.
        game.Run("tap btn_back", "tap btn_wheel", "tap btn_go", "wait 4.5");
        Assert.Equal(700, Money);
        Assert.Single(Game.Saved._theDayGainReward);
    }

    [Fact]
    public void SignInPaysDayOneThenDayTwoOnTheNextDay()
    {
        using var game = new Game();
        game.Run("tap btn_play", "tap btn_signIn");
        // Day 1 pays 100 + 100 coins on top of the starting 1000, giving 1200. A second tap on the
        // same day pays nothing.
        Assert.Equal(1200, Money);                          // day 1: 100 coins + 100 coins
        Assert.Equal("ALREADY SIGN IN 1 DAYS", game.Text("t_5"));
        game.Run("tap btn_signIn");
        Assert.Equal(1200, Money);

        NextDay(game);
        Assert.Equal("SignIn7Days", game.Top);
        game.Run("tap btn_signIn");
        // Day 2 pays 150 coins and trail 1: 1200 + 150 = 1350.
        Assert.Equal(1350, Money);                          // day 2: 150 coins + trail 1
        Assert.Contains(1, Skin._unlockHeadList);
        Assert.Equal(2, Game.Saved._signInData._yetSignInNumber);
    }

    [Fact]
    public void AnAdDoublesTodaysSignIn()
    {
        using var game = new Game();
        game.Run("tap btn_play", "tap btn_signIn", "tap btn_double");
        // The ad doubles day 1's 200 coins to 400, and 1000 + 400 = 1400. Afterwards the day shows
        // as signed in, and the double button is gone.
        Assert.Equal(1400, Money);
        Assert.Equal(ESignInState.AlreadySignIn, Game.Saved._signInData._signInState[0]);
        Assert.NotNull(Program.FindOpenNode("obj_already"));
        Assert.Null(Program.FindOpenNode("btn_double"));
    }

    [Fact]
    public void ARunsGemCompletesADailyQuestItsBoxIsCarriedAndTheQuestPays()
    {
        using var game = new Game();
        GL_Task gems = GL_TaskSystem._instance._dailyTaskList[2];
        Assert.Equal(2, gems._taskSimpleData._id);          // seed 1: "gain 20 gems today", 150 coins
        // One gem short of the goal of 20.
        gems.TaskRecordNumber_Actually = 19;
        game.Play();
        // Side 1 puts the prop on the right-hand step of the next row. "touch right" then jumps
        // onto it, and the gem makes 20/20.
        Game.Put(EPropsType.Gem, 1);
        game.Run("touch right", "wait 0.5");
        Game.Put(EPropsType.Box, 1);
        // The third jump to the right has no step placed for it, so the character falls. The tap
        // on root skips the revive offer and leads to the settlement.
        game.Run("touch right", "wait 0.5", "touch right", "wait 2", "tap root");   // no step: fall, skip revive
        Assert.Equal("Settlement", game.Top);
        Assert.Equal(EItemQuality.Gold, GL_BoxSystem._instance._boxList.Single().BoxType);
        Assert.Single(Game.Saved._boxSimpleData);
        Assert.Equal(ETaskState.Completed, gems.TaskState);

        game.Run("tap root", "tap btn_prize");
        // The third cell of the quest list is daily quest 2, matching index 2 of the daily list.
        Transform cell = Program.FindOpenNode("context").transform.GetChild(2);
        Assert.Equal("20/20", cell.Find("t_progress").GetComponent<Text>().text);
        int money = Money;
        Engine.Click(cell.Find("btn_claim").gameObject);
        // Claiming pays the quest's 150 coins and marks it Finished in the saved archive.
        Assert.Equal(money + 150, Money);
        Assert.Equal(ETaskState.Finished, Game.Core._archivedData_Task._dailyTaskList[2]._taskState);
        Assert.True(game.IsOpen("QuestReward"));
    }

    [Fact]
    public void ClaimingAnAchievementPaysItAndBringsTheNextInItsLine()
    {
        using var game = new Game();
        game.Home();
        GL_SkinManager._instance.UnlockTrail(1, true);      // "own 2 trails" (201) done, 202 next
        GL_SkinManager._instance.UnlockDecorate(1, true);   // "own 2 caps" (301) done, last of its line
        game.Run("tap btn_prize", "tap btn_achievement_2");
        GameObject list = Program.FindOpenNode("context");
        // Cell 1 holds quest 201. Claiming it pays 300 coins on top of the starting 1000, giving
        // 1300.
        Engine.Click(list.transform.GetChild(1).Find("btn_claim").gameObject);
        game.Run("wait 0.03");
        Assert.Equal(1300, Money);
        Assert.Equal("QuestReward", game.Top);
        game.Run("tap btn_back");
        // Cell 2 holds quest 301, the last of its line. Once claimed, it moves to the end of the
        // saved list.
        Engine.Click(list.transform.GetChild(2).Find("btn_claim").gameObject);
        Assert.Equal(301, Game.Core._archivedData_Task._normalTaskList.Last()._id);   // finished: moved to the end

        game.Restart();
        GL_Task next = GL_TaskSystem._instance._normalTaskList[1];
        Assert.Equal(202, next._taskSimpleData._id);
        // After the restart, 202 stands in the second slot, underway. Its record of 2 counts the
        // two trails already owned.
        Assert.Equal((2, ETaskState.Underway), (next.TaskRecordNumber_Actually, next.TaskState));
        Assert.Equal(ETaskState.Finished, GL_TaskSystem._instance._normalTaskList.Last().TaskState);
    }
}
