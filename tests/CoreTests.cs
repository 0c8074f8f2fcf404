/*
 * Checks that saved progress survives Restart, that an event reaches its handler only while the
 * handler is registered, and that the pool gives back a destroyed object.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void ArchivesKeepProgressAcrossARestart()
    {
        using var game = new Game();
        game.Home();
        Game.Core.AddMoney(250);
        Game.Saved._bestScore = 37;
        // Both saves come before Restart, which keeps only what is on disk.
        Game.Core.SaveData_Character();
        GL_SkinManager._instance.UnlockDecorate(1, true);
        Game.Core._archivedData_Task._dailyTaskList[0]._value = 3;
        Game.Core.SaveData_Task();

        game.Restart();

        // 1250 is the starting 1000 coins plus the 250 added.
        Assert.Equal(1250, Game.Saved._totalMoney);
        Assert.Equal(37, Game.Saved._bestScore);
        Assert.Contains(1, Game.Core._archivedData_Skin._unlockCapList);
        Assert.Equal(3, Game.Core._archivedData_Task._dailyTaskList[0]._value);
        // Home played through the first start, so the reloaded game is no longer a first game.
        Assert.False(Game.Core._isFirstGame);
    }

    [Fact]
    public void AnEventReachesItsHandlerUntilUnregistered()
    {
        using var game = new Game();
        var got = new List<int>();
        EventCallBack handler = p => got.Add(((EventParam<int>)p)._param);
        GL_GameEvent._instance.RegisterEvent(EEventID.Game_Money, handler);
        GL_GameEvent._instance.SendEvent(EEventID.Game_Money, new EventParam<int>(5));
        GL_GameEvent._instance.UnregisterEvent(EEventID.Game_Money, handler);
        GL_GameEvent._instance.SendEvent(EEventID.Game_Money, new EventParam<int>(6));
        Assert.Equal(new[] { 5 }, got);
    }

    [Fact]
    public void APooledObjectIsReusedAfterItIsDestroyed()
    {
        using var game = new Game();
        GL_Scene_Props prefab = Resources.Load<GL_Scene_Props>("Prefab/Props/Props_Gem");
        GL_Scene_Props first = GL_ResourcePool._instance.TakeObject(prefab);
        first.Resource_Destory();
        Assert.False(first._isActivate);
        // The next take returns the destroyed instance. With none free after that, a new one is
        // made.
        Assert.Same(first, GL_ResourcePool._instance.TakeObject(prefab));
        Assert.NotSame(first, GL_ResourcePool._instance.TakeObject(prefab));
    }
}
