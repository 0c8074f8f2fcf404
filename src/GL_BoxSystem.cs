/*
 * Manages the player's reward boxes. Init parses the box table into at most three drop pools, each
 * made of parallel type, value and weight lists. It also keeps at most six refresh-rule rows of
 * four floats. LoadBoxSimpleData rebuilds boxes from save data, and GameSettlement creates new
 * ones and records each in both _boxList and GL_CoreData. The UI addresses boxes by list index:
 * UI_UnlockBox moves NotOpen to Opening, and the ad path (UI_AD_UnlockBox, then CB_UnlockBox)
 * moves an Opening box to CanOpen. UI_OpenBox then rolls a weighted reward and
 * UI_BoxRewardSettlement grants it and removes the box, so Init must run before any roll.
 */
using System.Collections.Generic;
using UnityEngine;
using DataModule;

/// <summary>
/// 宝箱系统
/// </summary>
public class GL_BoxSystem : Mono_Singleton<GL_BoxSystem>
{
    #region  变量
    /// <summary>
    /// Set by UI_AD_UnlockBox and read by CB_UnlockBox; it is not cleared after the callback.
    /// </summary>
    private GL_Box _curADUnlockBox;

    /// <summary>
    /// Carry limit read only by GetBoxMaxNumber; GameSettlement adds boxes without checking it.
    /// </summary>
    [GL_Name("宝箱携带最大数量")]
    public int _boxMaxNumber = 5;

    /// <summary>
    /// Boxes in the order they were added; UI methods use indices into this list, so removing a box
    /// shifts every later index down by one.
    /// </summary>
    public List<GL_Box> _boxList = new List<GL_Box>();
    /// <summary>
    /// Drop pools indexed by the integer value of EItemQuality, filled by Init in dictionary
    /// enumeration order.
    /// </summary>
    private List<STableBoxSimpleData> _boxDataList = new List<STableBoxSimpleData>();
    /// <summary>
    /// One row per refresh rule, always exactly four floats after Init pads or truncates it.
    /// </summary>
    private List<List<float>> _boxRefreshDataList = new List<List<float>>();
    /// <summary>
    /// A single shared instance that UI_BoxFloatingIcon mutates and returns, so every caller gets
    /// the same object.
    /// </summary>
    private SBoxFloatingIcon _boxFloatingIcon = new SBoxFloatingIcon();

    #endregion

    #region 初始化

    public void Init()
    {
        // 宝箱数据
        foreach (TableBoxData data in DataModuleManager._instance.TableBoxData_Dictionary.Values)
        {
            STableBoxSimpleData temp = new STableBoxSimpleData();

            temp._openTime = data.OpenTime;

            // Rewards holds entries separated by ';', each "type,value,weight"; e.g.
            // "1,5,10;2,3,30;" splits into two entries plus a trailing empty string, which is
            // skipped.
            string[] reward = data.Rewards.Split(';');
            foreach (string single in reward)
            {
                if (single == string.Empty)
                {
                    continue;
                }

                // Fields past the third are ignored; an entry with fewer than three fields, or a
                // non-integer field, throws.
                string[] singleData = single.Split(',');
                temp._randomResultTypeList.Add(int.Parse(singleData[0]));
                temp._randomResultValueList.Add(int.Parse(singleData[1]));
                temp._randomWeightList.Add(int.Parse(singleData[2]));
            }

            _boxDataList.Add(temp);

            // Only the first three rows are kept, so only quality values 0 to 2 have a pool.
            if (_boxDataList.Count == 3)
            {
                break;
            }
        }

        // 宝箱刷新规则数据
        foreach (TableBoxRefreshData data in DataModuleManager._instance.TableBoxRefreshData_Dictionary.Values)
        {
            // e.g. "0.5,0.3" becomes [0.5, 0.3, 0, 0]; fields beyond the fourth are dropped.
            string[] boxResult = data.RefreshRules.Split(',');
            List<float> temp = new List<float>();
            for (int i = 0; i < 4; i++)
            {
                if (i < boxResult.Length)
                {
                    temp.Add(float.Parse(boxResult[i]));
                }
                else
                {
                    temp.Add(0);
                }
            }
            _boxRefreshDataList.Add(temp);

            // Only the first six refresh rows are kept.
            if (_boxRefreshDataList.Count == 6)
            {
                break;
            }
        }
    }
    #endregion

    #region 读取存档

    /// <summary>
    /// Saved boxes are appended to whatever _boxList already holds and are not written back to
    /// GL_CoreData, since they came from it.
    /// </summary>
    public void LoadBoxSimpleData(List<SBoxSimpleData> list)
    {
        if (list == null || list.Count == 0)
        { return; }

        foreach (SBoxSimpleData data in list)
        {
            GL_Box box = new GL_Box();
            box.ReadDataInit(data);
            _boxList.Add(box);
        }
    }

    #endregion

    #region 常规逻辑处理

    public void DoUpdate(float dt)
    {
        // Walks backwards so that removing the entry at i during the pass would not skip a box;
        // each box's DoUpdate gets the frame delta.
        for (int i = _boxList.Count - 1; i >= 0; i--)
        {
           
            if (_boxList[i].DoUpdate(dt))
            {
            }
        }
    }
    #endregion

    #region 游戏奖励流程

    /// <summary>
    /// Parameters run wooden, silver, gold, but boxes are created gold first. E.g. (2, 0, 1) adds
    /// one gold then two wooden boxes, three entries in total, each recorded in the save and in
    /// _boxList.
    /// </summary>
    public void GameSettlement(int _boxWoodenNum, int _boxSilverNum, int _boxGoldNum, ERewardSource source = ERewardSource.GameSettlement)
    {
        GL_Box boxData = null;
        for (int i = 0; i < _boxGoldNum; i++)
        {
            boxData = CreateBoxData(EItemQuality.Gold, source);
            if (boxData == null)
            { return; }

            // 记录到存档中
            ChangeBoxData(boxData);
        }
        for (int j = 0; j < _boxSilverNum; j++)
        {
            boxData = CreateBoxData(EItemQuality.Silver, source);
            if (boxData == null)
            { return; }

            // 记录到存档中
            ChangeBoxData(boxData);
        }
        for (int m = 0; m < _boxWoodenNum; m++)
        {
            boxData = CreateBoxData(EItemQuality.Wooden, source);
            if (boxData == null)
            { return; }

            // 记录到存档中
            ChangeBoxData(boxData);
        }
    }

    /// <summary>
    /// Only the quality is set on the new save record; state and open time keep their defaults
    /// before GL_Box.CreateInit.
    /// </summary>
    private GL_Box CreateBoxData(EItemQuality type, ERewardSource source)
    {

        GL_Box box = new GL_Box();

        SBoxSimpleData data = new SBoxSimpleData();
        data._boxType = type;

        box.CreateInit(data, source);

        return box;
    }

    /// <summary>
    /// 改变宝箱状态
    /// </summary>
    /// <param name="box"></param>
    /// <param name="isDelete"></param>
    private void ChangeBoxData(GL_Box box, bool isDelete = false)
    {
        // The save record is changed first, then the local list, so both hold the same set of
        // boxes.
        Singleton<GL_CoreData>._instance.ChangeBoxData(box, isDelete);

        if (!isDelete)
        {
            _boxList.Add(box);
        }
        else
        {
            // Removes by reference, first match only; it does nothing if the box is not in the
            // list.
            _boxList.Remove(box);
        }
    }
    #endregion

    #region UI刷宝和解锁流程
    /// <summary>
    /// Returns null when no pool exists for that quality, e.g. value 3 with three pools loaded.
    /// </summary>
    public STableBoxSimpleData GetBoxData(EItemQuality type)
    {
        int index = (int)type;
        if (_boxDataList.Count <= index)
        { return null; }
        return _boxDataList[index];
    }

    public List<float> GetBoxRefreshData(int index)
    {
        if (_boxRefreshDataList.Count <= index)
        { return null; }
        return _boxRefreshDataList[index];
    }

    /// <summary>
    /// 获得宝箱可以最大携带数量
    /// </summary>
    /// <returns></returns>
    public int GetBoxMaxNumber()
    {
        // Free slots left; clamped to 0 because the list can exceed the limit. E.g. limit 5 with 3
        // boxes gives 2.
        if (_boxList.Count >= _boxMaxNumber)
        { return 0; }
        return _boxMaxNumber - _boxList.Count;
    }

    /// <summary>
    /// 生成奖励品
    /// </summary>
    /// <param name="quality"></param>
    public SBoxRewardData CalculateBoxReward(EItemQuality quality)
    {
        // 找到掉落池
        STableBoxSimpleData dropList = _boxDataList[(int)quality];
        // 计算权重数
        int totalWeight = 0;
        // Sum of all weights in the pool, e.g. [10, 30, 60] gives 100; the integer Random.Range
        // then draws 0 to 99.
        foreach (int weight in dropList._randomWeightList)
        {
            totalWeight += weight;
        }
        // 随机一个权重值
        totalWeight = Random.Range(0, totalWeight);

        // Subtracts weights until the roll falls inside one, and totalWeight is reused to hold the
        // chosen index. E.g. roll 45 with [10, 30, 60]: 45≥10 leaves 35, 35≥30 leaves 5, 5<60
        // picks index 2.
        for (int i = 0; i < dropList._randomWeightList.Count; i++)
        {
            // 用总数值减去单个物品的权重值
            if (totalWeight < dropList._randomWeightList[i])
            {
                totalWeight = i;
                break;
            }
            totalWeight -= dropList._randomWeightList[i];
        }

        SBoxRewardData reward = new SBoxRewardData();
        // The same index selects the type and the value from the parallel lists.
        reward._rewardType = (ERewardType)dropList._randomResultTypeList[totalWeight];
        reward._value = dropList._randomResultValueList[totalWeight];

        SSkinData skin = null;

        // Skin and hero rewards look up their skin data to get the display sprite and the unlock
        // flag.
        if (reward._rewardType == ERewardType.SkinTrailer)
        {
            skin = Singleton<GL_SkinManager>._instance.GetTrailData(reward._value);
        }
        else if (reward._rewardType == ERewardType.SkinDecorate)
        {
            skin = Singleton<GL_SkinManager>._instance.GetDecorateData(reward._value);
        }
        else if (reward._rewardType == ERewardType.Hero)
        {
            skin = Singleton<GL_SkinManager>._instance.GetHeroData(reward._value);
        }

        if (skin != null)
        {
            reward._sprite = skin._sprite;
            // An already unlocked item turns into 1000 money, which UI_BoxRewardSettlement pays
            // instead of unlocking; other reward types keep a compensation of 0.
            if (skin._isUnlock)
            {
                reward._rewardCompensation = 1000;
            }
        }

        return reward;
    }

    /// <summary>
    /// 广告解锁宝箱
    /// </summary>
    public void CB_UnlockBox()
    {
        // Only a box still in Opening is promoted; the EditRole UI is notified either way.
        if (_curADUnlockBox != null && _curADUnlockBox.BoxState == EBoxState.Opening)
        {
            _curADUnlockBox.BoxState = EBoxState.CanOpen;
        }

        // The result is null when the EditRole UI is not found or is of another type.
        UI_Interface_EditRole ui = SUIFW.UIManager.GetInstance().GetUI("EditRole") as UI_Interface_EditRole;
        if (ui != null)
        {
            ui.OpenADBox();
        }
    }

    public void UI_UnlockBox(int index)
    {
        // Out-of-range indices are ignored, and only a NotOpen box changes state.
        if (index < 0 || index >= _boxList.Count)
        { return; }

        GL_Box box = _boxList[index];
        if (box.BoxState == EBoxState.NotOpen)
        {
            box.BoxState = EBoxState.Opening;
        }
    }
    public SBoxRewardData UI_OpenBox(int index)
    {
        if (index < 0 || index >= _boxList.Count)
        { return null; }

        GL_Box box = _boxList[index];
        // Only a CanOpen box rolls a reward. The result is stored on the box for
        // UI_BoxRewardSettlement, and calling again re-rolls it and fires the task and analytics
        // events again.
        if (box.BoxState == EBoxState.CanOpen)
        {
            box._boxReward = CalculateBoxReward(box.BoxType);

            Singleton<GL_TaskSystem>._instance.CheckTask(1, ETaskType.OpenBox);
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Box, "Open");

            return box._boxReward;
        }

        return null;
    }

    public void UI_AD_UnlockBox(int index)
    {
        if (index < 0 || index >= _boxList.Count)
        { return; }

        GL_Box box = _boxList[index];

        // Remembered so that CB_UnlockBox knows which box the ad was for.
        _curADUnlockBox = box;

        Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Box, "AD");
        Singleton<GL_AD_Logic>._instance.PlayAD("UnlockSkin");
    }

    public void UI_BoxRewardSettlement(GL_Box box)
    {
        // Needs _boxReward set by UI_OpenBox first. Zero compensation unlocks the trailer,
        // decoration or hero; any other reward type is not granted here.
        if (box._boxReward._rewardCompensation == 0)
        {
            if (box._boxReward._rewardType == ERewardType.SkinTrailer)
            {
                Singleton<GL_SkinManager>._instance.UnlockTrail(box._boxReward._value, true);
            }
            else if (box._boxReward._rewardType == ERewardType.SkinDecorate)
            {
                Singleton<GL_SkinManager>._instance.UnlockDecorate(box._boxReward._value, true);
            }
            else if (box._boxReward._rewardType == ERewardType.Hero)
            {
                Singleton<GL_SkinManager>._instance.UnlockHero(box._boxReward._value, true);
            }
        }
        else
        {
            // Non-zero compensation means the item was already owned, so money is paid instead.
            Singleton<GL_CoreData>._instance.AddMoney(box._boxReward._rewardCompensation);
        }

        // The box leaves the save and the list, then the character data is saved.
        ChangeBoxData(box, true);
        Singleton<GL_CoreData>._instance.SaveData_Character();

    }

    #endregion

    #region ui显示相关
    public SBoxFloatingIcon UI_BoxFloatingIcon()
    {
        // Priority: no boxes gives None, then any CanOpen, then the Opening box with the smallest
        // _uiShowTime, then any NotOpen; otherwise null. _box is only reset on the Opening path.
        if (_boxList.Count == 0)
        {
            _boxFloatingIcon._boxState = EBoxState.None;
            return _boxFloatingIcon;
        }
        foreach (GL_Box box in _boxList)
        {
            if (box.BoxState == EBoxState.CanOpen)
            {
                _boxFloatingIcon._boxState = EBoxState.CanOpen;
                return _boxFloatingIcon;
            }
        }

        _boxFloatingIcon._box = null;

        foreach (GL_Box box in _boxList)
        {
            if (box.BoxState == EBoxState.Opening)
            {
                _boxFloatingIcon._boxState = EBoxState.Opening;
                // Keeps the Opening box with the smallest _uiShowTime.
                if (_boxFloatingIcon._box == null || _boxFloatingIcon._box._uiShowTime > box._uiShowTime)
                {
                    _boxFloatingIcon._box = box;
                }

            }
        }

        if (_boxFloatingIcon._box != null)
        {
            return _boxFloatingIcon;
        }

        foreach (GL_Box box in _boxList)
        {
            if (box.BoxState == EBoxState.NotOpen)
            {
                _boxFloatingIcon._boxState = EBoxState.NotOpen;
                return _boxFloatingIcon;
            }
        }
        return null;
    }
    #endregion
}
#region 结构
/// <summary>
/// 宝箱的简易数据
/// </summary>
[System.Serializable]
public class SBoxSimpleData
{
    /// <summary>
    /// Serializable save record; boxes created by GameSettlement set only _boxType.
    /// </summary>
    public EItemQuality _boxType;
    public EBoxState _boxState;
    public double _openTime;
}

/// <summary>
/// 宝箱解析表格的结构
/// </summary>
public class STableBoxSimpleData
{
    public float _openTime;
    /// <summary>
    /// Parallel lists: the same index across all three describes one drop entry.
    /// </summary>
    public List<int> _randomResultTypeList = new List<int>();
    public List<int> _randomResultValueList = new List<int>();
    public List<int> _randomWeightList = new List<int>();
}

/// <summary>
/// 奖励展示的结构
/// </summary>
public class SBoxRewardData
{
    public ERewardType _rewardType;
    public int _value;
    public EItemQuality _boxType;
    public GL_Box _box;
    public Sprite _sprite;
    /// <summary>
    /// 0 means grant the item; non-zero is the money paid instead.
    /// </summary>
    public int _rewardCompensation;
}

/// <summary>
/// 悬浮图标的数据
/// </summary>
public class SBoxFloatingIcon
{
    public EBoxState _boxState;
    /// <summary>
    /// Meaningful only when _boxState is Opening.
    /// </summary>
    public GL_Box _box;
}
#endregion
