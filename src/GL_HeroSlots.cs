/*
 * Runs a paid lucky draw whose price rises with the saved draw count: 1000, then 2000, then 4000.
 * CalculationReward checks the money, charges it and rolls from the gold box pool. SlotsSettlement
 * then advances the count, grants the reward, saves and refreshes the EditRole UI, so the price is
 * read before the count changes.
 */
using UnityEngine;

/// <summary>
/// 幸运抽奖
/// </summary>
public class GL_HeroSlots : Singleton<GL_HeroSlots>
{
    /// <summary>
    /// 抽奖价格
    /// </summary>
    public int SlotsCost
    {
        get
        {
            // Index 0 costs 1000 and 1 costs 2000; 2 or more, or a negative index, costs 4000.
            if (Singleton<GL_CoreData>._instance._archivedData_Character._slotsIndex == 0)
            {
                return 1000;
            }
            else if (Singleton<GL_CoreData>._instance._archivedData_Character._slotsIndex == 1)
            {
                return 2000;
            }
            else
            {
                return 4000;
            }
        }
    }

    /// <summary>
    /// 生成抽奖
    /// </summary>
    /// <returns></returns>
    public SBoxRewardData CalculationReward()
    {
        // Too little money returns null without charging; having exactly the price is enough.
        if (SlotsCost > Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney)
        { return null; }

        Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Hits, "LuckDraw");
        Singleton<GL_CoreData>._instance.AddMoney(-SlotsCost);

       SBoxRewardData reward = Mono_Singleton<GL_BoxSystem>._instance.CalculateBoxReward(EItemQuality.Gold);

        return reward;
    }

    public void SlotsSettlement(SRewardData data)
    {
        Singleton<GL_CoreData>._instance._archivedData_Character._slotsIndex++;
        Singleton<GL_RewardLogic>._instance.RewardSettlement(data);
        Singleton<GL_CoreData>._instance.SaveData_Character();

        UI_Interface_EditRole ui = Singleton<UI_Diplomats>._instance.GetUIManager().GetUI("EditRole") as UI_Interface_EditRole;
        if (ui != null)
        {
            ui.Refresh();
        }
    }
}
