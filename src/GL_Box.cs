/*
 * Wraps a saved box record, deriving text IDs from its quality and a remaining-seconds count for
 * display. Setting BoxState writes to the record and saves character data, and entering Opening
 * stamps the current time. While the box is opening, DoUpdate recomputes the remaining time from
 * that stamp plus the box's open time and switches to CanOpen once it reaches zero.
 */
using System;

/// <summary>
/// 携带的一个宝箱（存档数据 SBoxSimpleData 就是存档列表里的同一个对象）
/// </summary>
public class GL_Box
{
    public SBoxSimpleData _boxSimpleData;
    public SBoxRewardData _boxReward;
    public int _uiShowTime;         // 开箱剩余秒数
    public int _boxName;            // 语言 ID
    public int _boxDescription;     // 语言 ID

    /// <summary>
    /// 新得到的宝箱
    /// </summary>
    public void CreateInit(SBoxSimpleData data, ERewardSource source)
    {
        data._boxState = EBoxState.NotOpen;
        ReadDataInit(data);

        // 关卡里捡到的第一个宝箱已经得到
        if (source == ERewardSource.GameSettlement)
        {
            Singleton<GL_CoreData>._instance._archivedData_Character._isFirstBox = false;
        }
    }

    /// <summary>
    /// 从存档恢复
    /// </summary>
    public void ReadDataInit(SBoxSimpleData data)
    {
        _boxSimpleData = data;
        // Language IDs are offsets by box type: a type value of 2 gives name 1002 and description
        // 1005.
        _boxName = 1000 + (int)data._boxType;
        _boxDescription = 1003 + (int)data._boxType;
        RefreshShowTime();
    }

    public bool DoUpdate(float dt)
    {
        if (BoxState != EBoxState.Opening)
        {
            return false;
        }

        RefreshShowTime();
        if (_uiShowTime <= 0)
        {
            BoxState = EBoxState.CanOpen;
        }
        return true;
    }

    public EItemQuality BoxType
    {
        get { return _boxSimpleData._boxType; }
    }

    public EBoxState BoxState
    {
        get { return _boxSimpleData._boxState; }
        set
        {
            _boxSimpleData._boxState = value;
            if (value == EBoxState.Opening)
            {
                // 开始计时
                _boxSimpleData._openTime = Singleton<GL_Time>._instance.CalculateSeconds();
                RefreshShowTime();
            }
            Singleton<GL_CoreData>._instance.SaveData_Character();
        }
    }

    private void RefreshShowTime()
    {
        if (BoxState == EBoxState.Opening)
        {
            double endTime = _boxSimpleData._openTime + Mono_Singleton<GL_BoxSystem>._instance.GetBoxData(BoxType)._openTime;
            // Rounded up, so 0.2 seconds left still shows 1, and only zero or less flips the box
            // to CanOpen.
            _uiShowTime = (int)Math.Ceiling(endTime - Singleton<GL_Time>._instance.CalculateSeconds());
        }
    }
}
