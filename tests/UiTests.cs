/*
 * Walks the forms with taps and checks which one is open; also checks that audio switches and the
 * language survive a Restart. Shown tells whether an open node with that name exists. Printed
 * captures the output, so a test can check for "Error:" and missing-node messages.
 */
using SUIFW;
using UnityEngine;
using Xunit;

public class UiTests
{
    private static bool Shown(string node) => Program.FindOpenNode(node) != null;

    [Fact]
    public void EveryFormOpensFromStartWithoutAnError()
    {
        string printed = Game.Printed(() =>
        {
            using var game = new Game();
            // A fresh start shows UserPolicy first, and Home moves past it.
            Assert.Equal("UserPolicy", game.Top);
            game.Home();
            (string tap, string form)[] steps =
            {
                ("btn_prize", "Quest"), ("btn_achievement_2", "Quest"), ("btn_mission_2", "Quest"), ("btn_back", "Start"),
                ("btn_settings", null), ("btn_language", "Language"), ("btn_back", "Start"),
                ("btn_wheel", "LuckyWheel"), ("btn_close", "Start"),
                ("btn_items", "ConnectFB"), ("btn_back", "Start"),
                ("btn_me", "EditRole"), ("btn_capEdit", "EditRole"), ("btn_tailEdit", "EditRole"), ("btn_boxEdit", "EditRole"),
                ("btn_heroEdit", "EditRole"), ("btn_luckDraw", "LuckDraw"), ("btn_back", "EditRole"), ("btn_back", "Start"),
                ("btn_store", "InternalPurchase"), ("btn_back", "Start"),
                ("btn_settings", null), ("btn_signIn7", "SignIn7Days"), ("root", "Start"),
                ("btn_settings", null), ("btn_touch", "ControlMode"), ("btn_click", "Start"),
            };
            // A null form marks a tap that only opens the settings panel, so nothing is checked
            // after it.
            foreach ((string tap, string form) in steps)
            {
                game.Run("tap " + tap, "wait 0.5");
                if (form != null) Assert.True(game.IsOpen(form), tap + " should show " + form);
            }
            // The malformed wait checks that a bad command is printed as such and does not stop
            // the run.
            game.Run("wait x");
        });
        Assert.Contains("bad command: wait x", printed);
        Assert.DoesNotContain("Error:", printed);
        // No tapped name was missing from the open forms.
        Assert.DoesNotContain("no open node", printed);
    }

    [Fact]
    public void AReverseChangeFormHidesTheOneBeneathAndClosingShowsItRefreshed()
    {
        using var game = new Game();
        game.Home().Run("tap btn_store");
        Assert.True(game.IsOpen("InternalPurchase"));
        // Opening the store hides the Start form beneath it.
        Assert.False(game.IsOpen("Start"));

        Game.Core.AddMoney(500);
        game.Run("tap btn_back", "wait 1.5");

        Assert.False(game.IsOpen("InternalPurchase"));
        // Coins added while the store is open show up once Start is shown again: 1000 + 500 =
        // 1500.
        Assert.Equal("1500", game.Text("t_coinNum"));
    }

    [Fact]
    public void AButtonRegisteredByNameFiresItsHandlerWhenItsNodeIsTapped()
    {
        using var game = new Game();
        game.Home().Run("tap btn_wheel");
        Assert.Equal("LuckyWheel", game.Top);
        // "root" is the wheel's backdrop, a plain node with no Button: its registered handler closes the wheel.
        game.Run("tap root");
        Assert.False(game.IsOpen("LuckyWheel"));
        Assert.Equal("Start", game.Top);
    }

    [Fact]
    public void RateUsOpensTheStorePage()
    {
        using var game = new Game();
        game.Home();
        // ScoreMark is opened directly here rather than reached through taps.
        UI_Diplomats._instance.ShowUI("ScoreMark");
        string printed = Game.Printed(() => game.Run("tap btn_support"));
        // The support tap prints an open-url line for the store page, which the test reads from
        // the output.
        Assert.Contains("open url https://play.google.com/store/apps/details?id=com.example.jumpgame", printed);
    }

    [Fact]
    public void MusicAndSoundSwitchedOffStayOffAfterARestart()
    {
        using var game = new Game();
        game.Home().Run("tap btn_settings", "wait 1", "tap btn_music", "wait 1", "tap btn_settings", "wait 1", "tap btn_sound");
        Assert.True(Shown("obj_music_off") && !Shown("obj_music_on"));
        Assert.True(Shown("obj_sound_off") && !Shown("obj_sound_on"));

        game.Restart();
        game.Run("wait 0.5");

        Assert.False(Game.Core.BGMAudioOn);
        Assert.False(Game.Core.AudioOn);
        Assert.True(Shown("obj_music_off") && Shown("obj_sound_off"));
        // After Restart both switches are still off, their icons show off, and no AudioSource is
        // playing.
        Assert.DoesNotContain(GL_AudioPlayback._instance.GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
    }

    [Fact]
    public void ShowTextReturnsTheCNTextAfterTheLanguageIsSwitched()
    {
        using var game = new Game();
        game.Home();
        // Text 414 reads "Open" before the switch.
        Assert.Equal("Open", LanguageMgr.GetInstance().ShowText(414));
        game.Run("tap btn_settings", "wait 1", "tap btn_language", "tap btn_cn");
        // Picking CN closes the Language form, and the same text id returns the CN string.
        Assert.False(game.IsOpen("Language"));
        Assert.Equal("打开", LanguageMgr.GetInstance().ShowText(414));

        game.Restart();

        // CN remains the language after Restart.
        Assert.Equal(ELanguage.CN, Game.Core.Language);
        Assert.Equal("打开", LanguageMgr.GetInstance().ShowText(414));
    }
}
