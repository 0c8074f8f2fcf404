/*
 * Runs a seven-day sign-in. LoadSignInData builds the seven reward rows once from table ids 1 to 7
 * and binds _signInData to the save record, creating it with seven NotSignIn states if missing. On
 * the first load of a later calendar day it marks the next slot CanSignIn and opens the panel.
 * UI_SignIn pays the current slot and marks it CanDouble; UI_ADSignIn then CB_ADSignIn pay the
 * same slot again after an ad and mark it AlreadySignIn. Because _signInData is the save object
 * itself, every change reaches SaveData_Character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataModule;

public class GL_SignInSystem : Mono_Singleton<GL_SignInSystem>
{
    
    #region 变量
    [HideInInspector]
    public SSignInData _signInData;
    /// <summary>
    /// Slot waiting for the ad reward; set to -1 after the callback, though it starts at 0.
    /// </summary>
    private int _doubleSignIndex;

    [HideInInspector]
    public bool _isLoadAD = false;

    [HideInInspector]
    public List<SSignInRewardData> _signInRewardList = new List<SSignInRewardData>();

    private float _timer = 0;
    #endregion

    public void LoginGame()
    {
        // Ad availability is read before the data loads and the panel can open.
        _isLoadAD = Singleton<GL_AD_Logic>._instance.IsAvailableAD("DoubleSign", 1);
        LoadSignInData();
    }
    #region 初始化

    public void LoadSignInData(bool isForcedOpen = false)
    {

        // Filled only on the first call; later calls reuse the rows.
        if (_signInRewardList.Count == 0)
        {
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(1)));
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(2)));
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(3)));
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(4)));
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(5)));
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(6)));
            _signInRewardList.Add(new SSignInRewardData(GameDataTable.GetTableSignInData(7)));
        }

        // The same object as the save record, not a copy, so edits here change the archive.
        _signInData = Singleton<GL_CoreData>._instance._archivedData_Character._signInData;

        if (_signInData == null)
        {
            Singleton<GL_CoreData>._instance._archivedData_Character._signInData = new SSignInData();
            _signInData = Singleton<GL_CoreData>._instance._archivedData_Character._signInData;
            // 初始化签到状态
            _signInData._signInState = new List<ESignInState>();
            for (int i = 0; i < 7; i++)
            {
                _signInData._signInState.Add(ESignInState.NotSignIn);
            }
            Singleton<GL_CoreData>._instance.SaveData_Character();
        }

        // After all seven days only the date and the day-passed hook update; no new slot opens.
        if (_signInData._yetSignInNumber >= 7)
        {
            DateTime now = DateTime.Now;

            // Compares year, then month, then day; e.g. saved day 5 of the current month and today
            // day 6 counts as a new day, while a clock set back changes nothing.
            if(_signInData._timeYear < now.Year
                || (_signInData._timeYear == now.Year && _signInData._timeMonth < now.Month)
                || (_signInData._timeYear == now.Year && _signInData._timeMonth == now.Month && _signInData._timeDay < now.Day))
            {

                _signInData._timeYear = now.Year;
                _signInData._timeMonth = now.Month;
                _signInData._timeDay = now.Day;
                Singleton<GL_CoreData>._instance.TheDayPassed();
            }
            
        }
        else
        {
            DateTime now = DateTime.Now;

            if (_signInData._timeYear < now.Year
                || (_signInData._timeYear == now.Year && _signInData._timeMonth < now.Month)
                || (_signInData._timeYear == now.Year && _signInData._timeMonth == now.Month && _signInData._timeDay < now.Day))
            {
                // _yetSignInNumber is both the count of claimed days and the index of the next
                // slot; e.g. 2 claimed opens index 2 (day 3) and sets the will-number to 3. A
                // missed day keeps the progress.
                _signInData._willSignInNumber = _signInData._yetSignInNumber + 1;
                _signInData._signInState[_signInData._yetSignInNumber] = ESignInState.CanSignIn;

                _signInData._timeYear = now.Year;
                _signInData._timeMonth = now.Month;
                _signInData._timeDay = now.Day;

                Singleton<GL_CoreData>._instance.TheDayPassed();
                Singleton<UI_Diplomats>._instance.ShowUI("SignIn7Days");
                // Returns early so the panel is not shown a second time by isForcedOpen.
                return;
            }
        }

        if(isForcedOpen)
        {
            Singleton<UI_Diplomats>._instance.ShowUI("SignIn7Days");
        }
    }

    #endregion
    public void UI_SignIn()
    {
        // Pays the slot at the current count, then advances the count so the next new day opens
        // the following slot.
        int index = _signInData._yetSignInNumber;
        SSignInRewardData data = _signInRewardList[index];

        Singleton<GL_CoreData>._instance.AddMoney(data._moneyNum);
        Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Coin);

        Singleton<GL_RewardLogic>._instance.RewardSettlement(data._rewardData);

        _signInData._yetSignInNumber++;

        // CanDouble makes the slot eligible for the ad payout in CB_ADSignIn.
        _signInData._signInState[index] = ESignInState.CanDouble;

        Singleton<GL_CoreData>._instance.SaveData_Character();
    }

    public void UI_ADSignIn(int index)
    {
        _doubleSignIndex = index;
        Singleton<GL_AD_Logic>._instance.PlayAD("DoubleSign");
    }

    public void CB_ADSignIn()
    {
        // Stops a repeated callback after the index has been reset to -1.
        if (_doubleSignIndex < 0)
        { return; }

        SSignInRewardData data = _signInRewardList[_doubleSignIndex];

        Singleton<GL_CoreData>._instance.AddMoney(data._moneyNum);
        Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Coin);

        Singleton<GL_RewardLogic>._instance.RewardSettlement(data._rewardData);

        _signInData._signInState[_doubleSignIndex] = ESignInState.AlreadySignIn;


        Singleton<GL_CoreData>._instance.SaveData_Character();

       
        UI_Interface_SignIn7Days ui = Singleton<UI_Diplomats>._instance.GetUIManager().GetUI("SignIn7Days") as UI_Interface_SignIn7Days;
        // Refreshes only the row that was doubled; the panel is expected to be open.
        ui._signInList[_doubleSignIndex].Refresh();

        
        _doubleSignIndex = -1;
    }

    public void LoadAD()
    {
        // The flag is set even when the panel is closed; the UI is refreshed only if it is found.
        _isLoadAD = true;
        UI_Interface_SignIn7Days ui = Singleton<UI_Diplomats>._instance.GetUIManager().GetUI("SignIn7Days") as UI_Interface_SignIn7Days;
        if (ui != null)
        {
            ui.RefreshADLoading();
        }
    }
}

/// <summary>
/// 签到存档数据
/// </summary>
[System.Serializable]
public class SSignInData
{
    /// <summary>
    /// Days claimed, which is also the index of the next slot to open.
    /// </summary>
    public int _yetSignInNumber;
    public int _willSignInNumber;

    /// <summary>
    /// Seven entries, one per day.
    /// </summary>
    public List<ESignInState> _signInState;

    // 签到保存时间
    public int _timeYear;
    public int _timeMonth;
    public int _timeDay;
}

/// <summary>
/// 签到奖励数据
/// </summary>
public class SSignInRewardData
{
    public int _moneyNum;
    /// <summary>
    /// Each day pays _moneyNum plus this reward through GL_RewardLogic.
    /// </summary>
    public SRewardData _rewardData;

    public SSignInRewardData(TableSignInData data)
    {
        _moneyNum = data.Gold;
        _rewardData = new SRewardData((ERewardType)data.RewardType, data.RewardValue);
    }
}
