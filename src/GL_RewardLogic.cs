/*
 * Grants a single SRewardData to the player: skins and heroes are unlocked, gold is added with a
 * multiplier and a coin sound, and a box reward creates one box of the quality given by the value.
 * SRewardData resolves its display sprite through the skin manager when it is built, so that
 * manager must be ready before rewards are created.
 */
using UnityEngine;

/// <summary>
/// 奖励处理
/// </summary>
public class GL_RewardLogic : Singleton<GL_RewardLogic>
{
    /// <summary>
    /// rate multiplies only Gold rewards, e.g. value 50 with rate 2 adds 100.
    /// </summary>
    public void RewardSettlement(SRewardData data, int rate = 1)
    {
        switch (data._rewardType)
        {
            case ERewardType.SkinTrailer:
                Singleton<GL_SkinManager>._instance.UnlockTrail(data._rewardValue, true);
                break;
            case ERewardType.SkinDecorate:
                Singleton<GL_SkinManager>._instance.UnlockDecorate(data._rewardValue, true);
                break;
            case ERewardType.Hero:
                Singleton<GL_SkinManager>._instance.UnlockHero(data._rewardValue, true);
                
                break;
            case ERewardType.Gold:
                Singleton<GL_CoreData>._instance.AddMoney(data._rewardValue * rate);
                Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Coin);
                break;
            case ERewardType.Box:
                // Value 0 gives one wooden box, 1 one silver and 2 one gold; any other value
                // creates no box.
                Mono_Singleton<GL_BoxSystem>._instance.GameSettlement(data._rewardValue == 0 ? 1 : 0,data._rewardValue == 1 ? 1:0, data._rewardValue == 2 ? 1:0,ERewardSource.Reward);
                break;
            default:
                break;
        }
    }
}

public class SRewardData
{
    #region 数据
    public ERewardType _rewardType;
    public int _rewardValue;
    public Sprite _rewardSprite;
    public bool _isCashing;
     #endregion

    #region 构造

    /// <summary>
    /// Takes a raw table integer and casts it to ERewardType.
    /// </summary>
    public SRewardData(int type, int value)
    {
        Init((ERewardType)type, value);
    }

    public SRewardData( ERewardType type, int value)
    {
 
        Init(type, value);
    }

    /// <summary>
    /// Only trailer, decoration and hero rewards get a sprite, and only when the skin lookup
    /// returns data; otherwise _rewardSprite stays null.
    /// </summary>
    private void Init(ERewardType type, int value)
    {
        _rewardType = type;
        _rewardValue = value;

        if (type == ERewardType.SkinTrailer)
        {
            SSkinData skinData = Singleton<GL_SkinManager>._instance.GetTrailData(value);
            if (skinData != null)
            {
                _rewardSprite = skinData._sprite;
            }

        }
        else if (type == ERewardType.SkinDecorate)
        {
            SSkinData skinData = Singleton<GL_SkinManager>._instance.GetDecorateData(value);
            if (skinData != null)
            {
                _rewardSprite = skinData._sprite;
            }
        }
        else if (type == ERewardType.Hero)
        {
            SSkinData skinData = Singleton<GL_SkinManager>._instance.GetHeroData(value);
            if (skinData != null)
            {
                _rewardSprite = skinData._sprite;
            }
        }
    }
    #endregion

}
