/*
 * Runs a once-a-day lucky wheel with five fixed rewards, whose state is stored in the character
 * archive from GL_CoreData. A spin is two calls: UI_StartWheelSurf checks the remaining count,
 * charges gold unless the spin is ad-paid, picks and saves the result, and UI_SettleWheelSurf then
 * pays out that same result. TheDayPassed restores one spin and clears the day's claimed marks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 幸运转盘：每天可以转一次（金币或看广告），5 个奖励
/// 存档：_wheelSurfIndex = 今天剩余次数，_theDayGainReward = 今天得到的奖励下标
/// </summary>
public class GL_WheelSurf : Singleton<GL_WheelSurf>
{
    public List<SRewardData> _rewardList = new List<SRewardData>();
    /// <summary>
    /// Set only by UI_StartWheelSurf. UI_SettleWheelSurf reads it, so it must follow a successful
    /// start.
    /// </summary>
    private int _curIndex = -1;

    public GL_WheelSurf()
    {
        _rewardList.Add(new SRewardData(ERewardType.Gold, 100));
        _rewardList.Add(new SRewardData(ERewardType.Box, 0));
        _rewardList.Add(new SRewardData(ERewardType.Gold, 500));
        _rewardList.Add(new SRewardData(ERewardType.Box, 1));
        _rewardList.Add(new SRewardData(ERewardType.SkinDecorate, 1));

        // Re-marks the rewards already won today from the saved indices. This requires the archive
        // to be loaded before the singleton is first created, and each index must be 0 to 4.
        foreach (int index in Character._theDayGainReward)
        {
            _rewardList[index]._isCashing = true;
        }
    }

    private ArchivedData_Character Character
    {
        get { return Singleton<GL_CoreData>._instance._archivedData_Character; }
    }

    public int WheelPrice
    {
        get { return 300; }
    }

    /// <summary>
    /// 今天还能转
    /// </summary>
    public bool IsShowWheelSurf
    {
        get { return Character._wheelSurfIndex > 0; }
    }

    public void TheDayPassed()
    {
        Character._wheelSurfIndex = 1;
        Character._theDayGainReward.Clear();
        foreach (SRewardData reward in _rewardList)
        {
            reward._isCashing = false;
        }
    }

    /// <summary>
    /// 开始转：返回转到的格子（1..5，转盘子节点名），不能转返回 -1
    /// </summary>
    public int UI_StartWheelSurf(bool isAD)
    {
        if (!IsShowWheelSurf)
        {
            return -1;
        }
        if (!isAD)
        {
            // With the price at 300, a player holding 299 gets -1 and is not charged.
            if (WheelPrice > Character._totalMoney)
            {
                return -1;
            }
            Singleton<GL_CoreData>._instance.AddMoney(-WheelPrice);
        }

        // The count is decremented and saved before settlement, so the spin stays used even if
        // settle is never called.
        Character._wheelSurfIndex--;
        _curIndex = Random.Range(0, _rewardList.Count);
        Singleton<GL_CoreData>._instance.SaveData_Character();
        // Random.Range(0, 5) gives 0 to 4. A roll of 2 returns slot 3, the 500-gold reward.
        return _curIndex + 1;
    }

    /// <summary>
    /// 转完：发放奖励
    /// </summary>
    public SRewardData UI_SettleWheelSurf()
    {
        SRewardData reward = _rewardList[_curIndex];
        reward._isCashing = true;
        Character._theDayGainReward.Add(_curIndex);
        Singleton<GL_RewardLogic>._instance.RewardSettlement(reward);
        Singleton<GL_CoreData>._instance.SaveData_Character();
        return reward;
    }
}
