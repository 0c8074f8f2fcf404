/*
 * Drives classic, slide and gold runs through the Game object, using scripted commands ("tap",
 * "touch", "slide", "wait"), and checks the hero's row, x and state, the open forms and the saved
 * totals. The static helpers read the current run data and the hero, wear a hero before a run,
 * place props on steps and jump left or right. Each jump lands on the next row, two units of x to
 * that side, so one right jump from the start reaches row 1, x=2. The asserts rely on a start of
 * 1000 coins. A prop has to be placed before the jump that reaches it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The run. Seed 4 has row 2 at x=-4,4 (a gap at 0).
public class RunTests
{
    /// <summary>
    /// Run reads the current game data on every access, so after Restart it follows the new run
    /// rather than an old one.
    /// </summary>
    static SCurrentGameData Run => Game.Core._curGameData;
    static GL_Character Hero => GL_Character._instance;

    // Wears that hero as the hero trial does.
    static void Wear(EHeroType hero) => GL_SkinManager._instance.RefreshSkinHero((int)hero, false, true);

    // A classic run with that hero worn before it starts.
    static void Play(Game game, EHeroType hero)
    {
        game.Home();
        // Wearing the hero after Home and before the start taps means the run begins with that
        // hero already worn.
        Wear(hero);
        game.Run("tap btn_classic", "tap btn_click", "wait 2");
    }

    // One jump that way (-1 left, +1 right), with a prop put where it lands.
    static void Jump(Game game, int side, EPropsType? prop = null)
    {
        // The prop is put in before the touch, so the landing step holds it by the time the hero
        // arrives.
        if (prop != null) Game.Put(prop.Value, side);
        // The 0.4 second wait lets the jump finish before the next jump or assert reads Row and X.
        game.Run(side < 0 ? "touch left" : "touch right", "wait 0.4");
    }

    // Jumps n times, each onto a step that is no dead end.
    static void Climb(Game game, int n)
    {
        for (int i = 0; i < n; i++)
        {
            // X+2 is the right-hand landing. From row 0, x=0, this looks at row 1, x=2, and a
            // missing or _isBan step there turns the jump left.
            GL_Scene_Step s = Game.Step(Game.Row + 1, Game.X + 2);
            Jump(game, s != null && !s._isBan ? 1 : -1);
        }
    }

    /// <summary>
    /// Refreshes the step at that row and x with the given prop type, then returns the step's prop
    /// so a test can later check whether that same object was removed or left in place.
    /// </summary>
    static GL_Scene_Props PutAt(int row, float x, EPropsType type)
    {
        GL_Scene_Step step = Game.Step(row, x);
        GL_Game._instance.StepRefresh_Specific(step, type);
        return step._props;
    }

    static int CapsShown()
    {
        // A slot counts only when both it and its first child are active, so a slot that is shown
        // but has a hidden icon is not counted.
        Transform root = Program.FindOpenNode("cap_root").transform;
        int n = 0;
        for (int i = 0; i < root.childCount; i++)
            if (root.GetChild(i).gameObject.activeSelf && root.GetChild(i).GetChild(0).gameObject.activeSelf) n++;
        return n;
    }

    [Fact]
    public void AClassicRunStartsAndATouchRightLandsOnTheNextRowCountingRowAndGem()
    {
        using var game = new Game();
        game.Play();
        Assert.Equal("Gaming", game.Top);
        Assert.Equal("0", game.Text("t_floor"));
        // A run starts with one cap shown, and the normal-game counter already counts this run.
        Assert.Equal(1, CapsShown());
        Assert.Equal(1, Game.Saved._gameNumber_Normal);

        Jump(game, 1, EPropsType.Gem);

        Assert.Equal(1, Game.Row);
        // X is a float, so it is compared to 3 decimal places. A right jump from x=0 lands at x=2
        // on row 1.
        Assert.Equal(2, Game.X, 3);
        Assert.Equal("1", game.Text("t_floor"));
        // The gem on the landing step shows up at once as one coin in the run's coin text.
        Assert.Equal("1", game.Text("t_coinNum"));
    }

    [Fact]
    public void SlideModeJumpsOnASwipeNotOnATap()
    {
        using var game = new Game();
        game.Home().Run("tap btn_classic", "tap btn_slide", "wait 2");
        // Tapping btn_slide before the start saves Slide as the input type.
        Assert.Equal((int)EInputType.Slide, Game.Saved._inputType);

        // In slide mode a plain touch leaves the hero on row 0, and only the swipe below moves it
        // to row 1.
        game.Run("touch right", "wait 0.4");
        Assert.Equal(0, Game.Row);
        game.Run("slide right", "wait 0.4");
        Assert.Equal(1, Game.Row);
    }

    [Fact]
    public void AJumpIntoAWallEndsTheRunAndSettlesTheCoinsAndBoxes()
    {
        using var game = new Game();
        game.Play();
        Jump(game, 1, EPropsType.Gem);
        Jump(game, 1, EPropsType.Box);
        Jump(game, 1); // row 3 has a wall at x=6
        game.Run("wait 0.5");
        Assert.Equal(ECharacterState.Dead, Hero.CharacterState);
        Assert.Equal("Relive", game.Top);

        // Tapping the Relive backdrop passes on the revive, and 1.2 seconds later the settlement
        // is on top.
        game.Run("tap root", "wait 1.2");
        Assert.Equal("Settlement", game.Top);
        // The record is 2, the highest row reached before the wall. The record title shows because
        // it is a new best.
        Assert.Equal("2", game.Text("t_record"));
        Assert.NotNull(Program.FindOpenNode("t_recordTitle"));
        Assert.Equal("+1", game.Text("t_coinReward"));
        Assert.Equal("+ 1", game.Text("t_goldNum"));
        // 1000 starting coins plus the 1 gem from row 1 gives 1001.
        Assert.Equal(1001, Game.Saved._totalMoney);

        // Both taps together add only the run's 1 coin again.
        game.Run("tap btn_doubleReward", "tap btn_doubleReward");
        Assert.Equal(1002, Game.Saved._totalMoney);          // once a run
        game.Run("tap root");
        Assert.True(game.IsOpen("Start"));

        // After Restart the saved totals remain, and the Box picked up on row 2 is banked as the
        // only box, of Gold quality.
        game.Restart();
        Assert.Equal(1002, Game.Saved._totalMoney);
        Assert.Equal(2, Game.Saved._bestScore);
        Assert.Equal(EItemQuality.Gold, Assert.Single(GL_BoxSystem._instance._boxList)._boxSimpleData._boxType);

        UnityEngine.Random.InitState(2);                  // a box banked: boxes are placed by their tiers (rows 0-599)
        game.Run("tap btn_play", "tap btn_classic", "wait 2");
        Assert.True(game.IsOpen("Gaming"));

        game.Restart();
        Game.Saved._bestScore = 1500;                                          // a best beyond the tower's rows
        GL_Scene_Refresh._instance._moduleRefreshList[2]._endRowNumber = 1101;  // a tower past the 1000-row limit
        // Even with these edge values, a classic run must still open the Gaming form.
        game.Run("tap btn_play", "tap btn_classic", "wait 2");
        Assert.True(game.IsOpen("Gaming"));
    }

    [Fact]
    public void AFallOffersReliveTheAdRevivePlaysOnAndTheLavaThenSettles()
    {
        // Seed 4 fixes the layout used below.
        using var game = new Game(4);
        game.Play();
        Jump(game, 1);
        Jump(game, -1); // no step at row 2, x=0
        // This is checked right after the jump into the gap, while the hero is still falling.
        Assert.Contains(Dz_Scene_Ocean._instance.GetComponentsInChildren<Dz_Scene_OceanCell>(), c => c.transform.localPosition.y != 0); // the lava's waves move
        game.Run("wait 1");
        Assert.Equal("Relive", game.Top);

        // The ad revive puts the hero back standing on the last step it reached, row 1 at x=2,
        // with the game playing again.
        game.Run("tap btn_relive", "wait 0.2");
        Assert.Equal(EGameState.Playing, GL_Game._instance.GameState);
        Assert.Equal(ECharacterState.Idle, Hero.CharacterState);
        Assert.Equal(1, Game.Row);
        Assert.Equal(2, Game.X, 3);

        game.Run("wait 7"); // standing still, the lava rises; the one revive is used
        Assert.Equal("Settlement", game.Top);
        // With its single revive spent, the run goes straight to Settlement and offers no second
        // Relive.
        Assert.False(game.IsOpen("Relive"));
    }

    [Fact]
    public void CapsSoakSpikeAndBarrierHitsUpToTheMaxAndTheLastHitKills()
    {
        using var game = new Game();
        game.Play();
        // The first cap raises the count from 1 to 2. The second cap leaves it at 2, so 2 is the
        // maximum here.
        Jump(game, 1, EPropsType.Cap);
        Assert.Equal(2, Run._curCapNum);
        Jump(game, -1, EPropsType.Cap);
        Assert.Equal(2, Run._curCapNum);
        Assert.Equal(2, CapsShown());

        // A spike uses up one cap, 2 to 1, instead of killing the hero.
        Jump(game, -1, EPropsType.Spikeweed);
        Assert.Equal(1, Run._curCapNum);

        // Builds an active gear on the row of the right-hand landing step and moves it onto that
        // step, so the next right jump lands into it.
        GL_Scene_Step landing = Game.Step(Game.Row + 1, Game.X + 2);
        GL_Scene_Barrier gear = landing._ownRow.RefreshBarrier(GL_Scene_Refresh._instance.GetPrefabByType(EBarrierType.Gear));
        gear.State = EBarrierState.active;
        gear.transform.position = landing.transform.position;
        Jump(game, 1);
        Assert.Equal(0, Run._curCapNum);
        Assert.Equal(0, CapsShown());
        // The gear takes the last cap and is removed from its row, and the hero lives on with 0
        // caps.
        Assert.Null(landing._ownRow._barrier);
        Assert.Equal(ECharacterState.Idle, Hero.CharacterState);

        Jump(game, -1, EPropsType.Spikeweed);
        // With no cap left, a spike kills the hero.
        Assert.Equal(ECharacterState.Dead, Hero.CharacterState);
    }

    [Fact]
    public void ASpikeNextToTheLandingRowAboveSinksHarmlessly()
    {
        using var game = new Game();
        game.Play();
        // The spike is placed at row 2, x=0, on the step the second jump will land on.
        GL_Scene_Props spike = PutAt(2, 0, EPropsType.Spikeweed);
        Jump(game, 1);  // row 1, x=2: the spike at row 2, x=0 is a passable neighbour above
        Assert.False(spike._isActivate);
        Jump(game, -1); // onto its step
        Assert.Equal(2, Game.Row);
        // The cap count is still its starting 1, so landing on the sunk spike cost nothing.
        Assert.Equal(1, Run._curCapNum);
    }

    [Fact]
    public void AMagnetPullsTheGemsNearbyAndThoseAheadAsYouClimb()
    {
        using var game = new Game();
        game.Play();
        // This gem lies off the jump path (row 3, x=-2), so only the magnet can collect it.
        PutAt(3, -2, EPropsType.Gem);
        Jump(game, 1, EPropsType.Magnet);
        game.Run("wait 1.5");
        Assert.Equal(1, Run._moneyNum);
        // The gem two rows up is counted and its step is emptied.
        Assert.Null(Game.Step(3, -2)._props);

        Jump(game, -1); // row 2: pulls rows 3-5 (a gem at row 5, x=2)
        game.Run("wait 1.5");
        // The second pull brings the total to 2.
        Assert.Equal(2, Run._moneyNum);
        Assert.Null(Game.Step(5, 2)._props);
    }

    [Fact]
    public void ABombClearsTheSpikesAheadAndABagKeepsOneUntilItsButton()
    {
        using var game = new Game();
        game.Play();
        PutAt(3, -2, EPropsType.Spikeweed);
        Jump(game, 1, EPropsType.Bomb);
        // The bomb on row 1 clears the spike two rows ahead.
        Assert.Null(Game.Step(3, -2)._props);

        // Wearing the bag hero mid-run changes what the next bomb does.
        Wear(EHeroType.BackpackNum);
        GL_Scene_Props spike = PutAt(4, 0, EPropsType.Spikeweed);
        Jump(game, -1, EPropsType.Bomb);
        // Same checks that the very spike placed at row 4 is still there: this bomb was kept
        // instead of going off.
        Assert.Same(spike, Game.Step(4, 0)._props);
        Assert.NotNull(Program.FindOpenNode("btn_bag1"));

        // The kept bomb goes off only when its button is tapped, and the button then hides.
        game.Run("tap btn_bag1");
        Assert.Null(Game.Step(4, 0)._props);
        Assert.Null(Program.FindOpenNode("btn_bag1"));
    }

    [Fact]
    public void AGemBagPutsGemsOnTheNextTenRowsTurningSpikesIntoGems()
    {
        using var game = new Game();
        game.Play();
        PutAt(3, -2, EPropsType.Spikeweed);
        Jump(game, 1, EPropsType.GemBag);
        // Picked up on row 1, the bag covers rows 2 to 11, ten rows. Every existing step there
        // holds a gem, including the spike's step at row 3.
        for (int row = 2; row <= 11; row++)
            foreach (GL_Scene_Step step in GL_SceneData._instance.GetRowByNumber(row)._stepInfos)
                if (step != null) Assert.IsType<GL_Props_Gem>(step._props);
        // Row 12 lies beyond the bag's range and holds no props at all.
        Assert.All(GL_SceneData._instance.GetRowByNumber(12)._stepInfos, s => Assert.True(s == null || s._props == null));
    }

    [Fact]
    public void ToxicSmogZoomsTheViewInForItsTime()
    {
        using var game = new Game();
        game.Play();
        // The size before the smog is the baseline for both checks.
        float size = Camera.main.orthographicSize;
        Jump(game, 1, EPropsType.ToxicSmog);
        game.Run("wait 1.2");
        // After 1.2 seconds the view is 3 units smaller, checked to 1 decimal, and 4 seconds later
        // it is back.
        Assert.Equal(size - 3, Camera.main.orthographicSize, 1);
        game.Run("wait 4");
        Assert.Equal(size, Camera.main.orthographicSize, 1);

        GL_Camera._instance.TriggerCameraZoom(5);   // a second smog while the first one's zoom waits: it zooms in fully
        game.Run("wait 0.5");
        // This midway size is the baseline for the second trigger, which must zoom in a full 3
        // units more than it.
        float zoomed = Camera.main.orthographicSize;
        GL_Camera._instance.TriggerCameraZoom(5);
        game.Run("wait 1.1");
        Assert.Equal(zoomed - 3, Camera.main.orthographicSize, 1);
    }

    [Fact]
    public void TheLaunchRocketCosts50CoinsAndRocketsFlyTwentyRows()
    {
        using var game = new Game();
        game.Play();
        game.Run("tap btn_rocket");
        // The launch rocket costs 50 of the 1000 coins, and the hero is invincible while it flies.
        Assert.Equal(950, Game.Saved._totalMoney);
        Assert.Equal(ECharacterState.Invincible, Hero.CharacterState);
        game.Run("wait 2.5");
        Assert.Equal(20, Game.Row);
        Assert.Equal(ECharacterState.Idle, Hero.CharacterState);
        // After 2.5 seconds the hero stands on row 20 and the launch button is gone.
        Assert.Null(Program.FindOpenNode("btn_rocket"));

        Jump(game, 1, EPropsType.Rocket);
        game.Run("wait 2.5");
        // The rocket prop is picked up on row 21 and flies 20 rows further, to row 41.
        Assert.Equal(41, Game.Row);
        Assert.Equal(ECharacterState.Idle, Hero.CharacterState);
    }

    [Fact]
    public void TheExtraReviveHeroComesBackOnceWithoutAnAd()
    {
        using var game = new Game();
        Play(game, EHeroType.ExtraReviveNum);
        // The third right jump hits the wall on row 3.
        Jump(game, 1); Jump(game, 1); Jump(game, 1); // into the wall at row 3
        game.Run("wait 0.5");
        Assert.Equal("Gaming", game.Top);
        Assert.Equal(ECharacterState.Idle, Hero.CharacterState);
        // The hero comes back on row 2 with no Relive form, and the run goes on.
        Assert.Equal(2, Game.Row);

        Jump(game, 1);
        game.Run("wait 0.5");
        // The second hit gets no free return and falls through to Relive.
        Assert.Equal("Relive", game.Top);
    }

    [Fact]
    public void AChargeHeroFillsItsBarByJumpingAndThenReleasesABomb()
    {
        // Seed 3 fixes the layout, so the 16 climbs below follow the same path each time.
        using var game = new Game(3);
        Play(game, EHeroType.ChargeBomb);
        Image fill = Program.FindOpenNode("fill").GetComponent<Image>();
        Climb(game, 16);
        // 16 jumps fill the bar to between 0.8 and 0.99, not yet full.
        Assert.InRange(fill.fillAmount, 0.8f, 0.99f);

        // Looks 4 rows up at the same x, or 4 to the left if there is no step there, for a step to
        // put the spike on.
        GL_Scene_Step ahead = Game.Step(Game.Row + 4, Game.X) ?? Game.Step(Game.Row + 4, Game.X - 4);
        GL_Game._instance.StepRefresh_Specific(ahead, EPropsType.Spikeweed);
        Climb(game, 2);
        // Two more jumps fill the bar, and the bomb it releases clears that spike.
        Assert.Null(ahead._props);
    }

    [Fact]
    public void PauseFreezesTheRunThenResumeRestartAndHomeLeaveIt()
    {
        using var game = new Game();
        game.Play();
        Jump(game, 1);
        // While paused, a touch and 8 seconds pass with no effect: the hero stays idle on row 1.
        game.Run("tap btn_pause", "touch right", "wait 8");
        Assert.Equal("GamingPause", game.Top);
        Assert.Equal(1, Game.Row);
        Assert.Equal(ECharacterState.Idle, Hero.CharacterState);

        game.Run("tap btn_resume");
        Assert.Equal("Gaming", game.Top);
        Assert.Equal(EGameState.Playing, GL_Game._instance.GameState);

        game.Run("tap btn_pause", "tap btn_restart", "wait 2");
        Assert.Equal("Gaming", game.Top);
        // Restart puts the run back before its start, on row 0.
        Assert.Equal(EGameState.BeforeGame, GL_Game._instance.GameState);
        Assert.Equal(0, Game.Row);

        game.Run("tap btn_pause", "tap btn_home");
        // Home leaves the run for the main state, with Start open and Gaming closed.
        Assert.Equal(EGameState.GameMain, GL_Game._instance.GameState);
        Assert.True(game.IsOpen("Start"));
        Assert.False(game.IsOpen("Gaming"));
    }

    [Fact]
    public void GoldModeEndsOnItsTimerAndSettlesItsGems()
    {
        using var game = new Game();
        game.Home();
        // The timer is cut to 3 seconds before the start, so the run ends quickly.
        GL_Game._instance._goldTime = 3;
        game.Run("tap btn_speed", "tap btn_click", "wait 2");
        Assert.NotNull(Program.FindOpenNode("root_countBackTime"));
        // Gold mode shows a countdown instead of the floor counter.
        Assert.Null(Program.FindOpenNode("t_floor"));

        Jump(game, 1);
        // One jump in gold mode shows 5 coins.
        Assert.Equal("5", game.Text("t_coinNum"));
        game.Run("wait 3");
        Assert.Equal(ECharacterState.TimeOut, Hero.CharacterState);
        Assert.NotNull(Program.FindOpenNode("obj_timeOut"));

        game.Run("wait 2");
        Assert.Equal("Settlement", game.Top);
        Assert.Null(Program.FindOpenNode("box_root"));
        // The settlement shows no box row and adds the 5 coins: 1000 + 5 = 1005.
        Assert.Equal(1005, Game.Saved._totalMoney);
    }
}
