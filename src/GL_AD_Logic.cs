/*
 * Wraps the rewarded-video network. PreloadAvailableAD and IsAvailableAD check a placement and may
 * start loading it, and PlayAD shows it. Two callbacks then route the result by placement name to
 * the system that owns the reward. CB_Loaded records readiness for the Double and DoubleSign
 * placements. CB_Finished grants rewards for completed views and, for a Revive that was not
 * finished, moves the game to settlement. A placement string passed to PlayAD only has an effect
 * if it matches a case label here exactly.
 */
using Ads;
using SUIFW;
using UnityEngine;

/// <summary>
/// 激励视频广告: 按广告位加载、播放, 播放完成后发放该广告位的奖励
/// </summary>
public class GL_AD_Logic : Singleton<GL_AD_Logic>
{
    /// <summary>
    /// 广告是否可播放 (未加载时开始加载)
    /// </summary>
    public bool PreloadAvailableAD(string placement)
    {
        if (!AdNetwork.IsLoaded(placement))
        {
            AdNetwork.Load(placement, CB_Loaded);
        }
        // With AdNetwork as shown, Load marks the placement loaded and calls CB_Loaded before it
        // returns, so this check is already true on the first call.
        return AdNetwork.IsLoaded(placement);
    }

    /// <summary>
    /// 广告是否可播放, preload > 0 时未加载则开始加载
    /// </summary>
    public bool IsAvailableAD(string placement, int preload = 0)
    {
        // A preload of 0, the default, only queries the network and never starts a load.
        if (preload > 0)
        {
            return PreloadAvailableAD(placement);
        }
        return AdNetwork.IsLoaded(placement);
    }

    public void PlayAD(string placement)
    {
        AdNetwork.Show(placement, CB_Finished);
    }

    /// <summary>
    /// 打开商店评分页
    /// </summary>
    public void Open_Evaluate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.jumpgame");
    }

    private void CB_Loaded(string placement)
    {
        switch (placement)
        {
            case "Double":
                Singleton<GL_CoreData>._instance._isLoadSucceedAD_DoubleReward = true;
                break;
            case "DoubleSign":
                Mono_Singleton<GL_SignInSystem>._instance.LoadAD();
                break;
        }
    }

    private void CB_Finished(string placement, bool isCompleted)
    {
        // An unfinished view grants nothing. Only Revive reacts, sending the game to settlement,
        // and every other placement simply returns.
        if (!isCompleted)
        {
            if (placement == "Revive")
            {
                Mono_Singleton<GL_Game>._instance.StartSettlement();
            }
            return;
        }

        switch (placement)
        {
            case "UnlockSkin":
                Mono_Singleton<GL_BoxSystem>._instance.CB_UnlockBox();
                break;
            case "DoubleSign":
                Mono_Singleton<GL_SignInSystem>._instance.CB_ADSignIn();
                break;
            case "Update":
                Singleton<GL_SkinManager>._instance.AD_Unlock();
                break;
            case "Gift":
                {
                    UI_Interface_LuckyWheel ui = UIManager.GetInstance().GetUI("LuckyWheel") as UI_Interface_LuckyWheel;
                    // The wheel form is animated only when it is open and UI_StartWheelSurf gave a
                    // non-negative index.
                    int index = Singleton<GL_WheelSurf>._instance.UI_StartWheelSurf(true);
                    if (ui != null && index >= 0)
                    {
                        ui.StartTurnWheel(index);
                    }
                    break;
                }
            case "Revive":
                Singleton<GL_CoreData>._instance._curGameData.ChangeReviveNum();
                Mono_Singleton<GL_Game>._instance.CharacterRevive();
                break;
            case "Double":
                // Double pays at most once for the current game data: once _doubleRewardNum is
                // above zero, a further view grants nothing.
                if (Singleton<GL_CoreData>._instance._curGameData._doubleRewardNum > 0)
                {
                    break;
                }
                Singleton<GL_CoreData>._instance.GameSettlementDouble();
                Singleton<GL_CoreData>._instance._curGameData.ChangeDoubleRewardNum();
                break;
            case "GoldenMode":
                Mono_Singleton<GL_Game>._instance.OpenGoldMode();
                break;
        }
    }
}
