/*
 * Keeps the player's saved data (character, skin and task archives) and the stats of the current
 * run, and moves values between them. Init calls LoadArchivedData, which reads each archive
 * through its own GL_FileReadWirte, falls back to defaults, applies the language and then starts
 * the skin, task, box and sign-in systems. The Save methods depend on those readers, so they work
 * only after Init. DoUpdate runs each frame to advance run time, expire the boost and send
 * total-play analytics. A run begins in StartNewGame, changes through SCurrentGameData during play
 * and is folded back into the archive by GameDataSettlement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GL_CoreData : Singleton<GL_CoreData>
{
    public EInputType _inputType;
    public bool _isAudioBGM_Temp;
    public bool _isFirstGame;
    public bool _isOpenGift;
    public float _theGameTime;
    public bool _isShowBoost;

    public SCurrentGameData _curGameData = new SCurrentGameData();
    /// <summary>
    /// -1 means no boost is active. Otherwise DoUpdate stores the seconds elapsed since the boost
    /// started, and GetBoostRemainSecond turns that into seconds left.
    /// </summary>
    public int _boostRemainSecond = -1;

    /// <summary>
    /// Seconds of play since load. LoadArchivedData resets it, and DoUpdate compares it with
    /// _willMin minutes.
    /// </summary>
    private float _totalGameTime;

    public ArchivedData_Character _archivedData_Character = new ArchivedData_Character();
    public ArchivedData_Skin _archivedData_Skin = new ArchivedData_Skin();
    public ArchivedData_Task _archivedData_Task = new ArchivedData_Task();

    /// <summary>
    /// Grows by dt on every DoUpdate and is never reset in this class.
    /// </summary>
    public float _adTimer;

    private GL_FileReadWirte _fileReadWirte_Character;
    private ELanguage _language;
    private GL_FileReadWirte _fileReadWirte_Skin;
    private GL_FileReadWirte _fileReadWirte_Task;

    /// <summary>
    /// The next whole minute of play to report to analytics. A value of -1 stops the counting in
    /// DoUpdate.
    /// </summary>
    private int _willMin = 1;

    public GL_CoreData()
    {

    }

    /// <summary>
    /// Must run before any SaveData_* call, because the file readers are created only inside
    /// LoadArchivedData.
    /// </summary>
    public void Init()
    {
       
        LoadArchivedData();
    }

    /// <summary>
    /// Called at the end of LoadArchivedData. Setting the InputType property instead of calling
    /// SetInputType refreshes the control scene without writing the archive again.
    /// </summary>
    private void Init_CharacterData()
    {
        InputType = (EInputType)_archivedData_Character._inputType;
        Mono_Singleton<GL_BoxSystem>._instance.LoadBoxSimpleData(_archivedData_Character._boxSimpleData);
        Mono_Singleton<GL_SignInSystem>._instance.LoginGame();
    }

    public void DoUpdate(float dt)
    {
        // Run time advances only while the game state is Playing, so time spent in other states is
        // not counted.
        if (_curGameData != null && Mono_Singleton<GL_Game>._instance.GameState == EGameState.Playing)
        {
            _curGameData._gameTime += dt;
        }
        // _boostTime holds the boost start in GL_Time seconds. For example, a start of 1000 and a
        // current 1600 give 600 elapsed; once elapsed passes 900 (15 minutes), both values return
        // to -1 and the archive is saved.
        if (_archivedData_Character._boostTime > 0)
        {
            double seconds = Singleton<GL_Time>._instance.CalculateSeconds();
            _boostRemainSecond = (int)(seconds - _archivedData_Character._boostTime);
            if (_boostRemainSecond > 15 * 60)
            {
                _archivedData_Character._boostTime = _boostRemainSecond = -1;
                SaveData_Character();
            }
        }

        _adTimer += dt;

         // When play time passes _willMin*60, one event carries the minute count and the threshold
         // moves on. For example, at 60.2 s it sends 1, and the next threshold is 120 s. At most
         // one minute is reported per frame.
         if (_willMin != -1){
            _totalGameTime+= dt;
            if(_totalGameTime > _willMin*60){
                Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.TotalGameTime,_willMin);
                _willMin++;
            }
        }
    }

    /// <summary>
    /// Converts elapsed seconds into seconds left out of 900, so 600 elapsed returns 300. The -1
    /// "no boost" value is passed through unchanged.
    /// </summary>
    public int GetBoostRemainSecond()
    {
        if (_boostRemainSecond < 0)
        {
            return _boostRemainSecond;
        }
        return 15 * 60 - _boostRemainSecond;
    }

    /// <summary>
    /// Runs at the end of a run. A row count above the best score becomes the new best and is
    /// posted. Boxes, money and tasks are then settled, and the death height is rounded down to
    /// hundreds: 257 rows reports 200.
    /// </summary>
    public void GameDataSettlement()
    {
        if (_archivedData_Character._bestScore < _curGameData._rowNum)
        {
            _archivedData_Character._bestScore = _curGameData._rowNum;
            _curGameData._isBest = true;

            Mono_Singleton<Dz_FB_View>._instance.PostSelfRankingData(_curGameData._rowNum);
        }

        Mono_Singleton<GL_BoxSystem>._instance.GameSettlement(_curGameData._boxWoodenNum, _curGameData._boxSilverNum, _curGameData._boxGoldNum, ERewardSource.GameSettlement);
        AddMoney(_curGameData._moneyNum);
		
		Singleton<GL_TaskSystem>._instance.GameDataSettlement(_curGameData);

        int deathHeight =  _curGameData._rowNum/100;

        Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.LevelDeathHeight,deathHeight*100);
    }

    /// <summary>
    /// Settlement has already added the run's money once, so only (value - 1) extra copies are
    /// added. The default of 2 adds one more copy, and a value of 1 adds nothing.
    /// </summary>
    public void GameSettlementDouble(int value = 2)
    {
        if (_curGameData != null)
        {
            AddMoney(_curGameData._moneyNum * (value - 1));
        }
    }

    /// <summary>
    /// A negative value spends money, and the total is clamped at 0. Only gains count toward money
    /// tasks. The event carries the change, not the new total, and every call writes the character
    /// archive.
    /// </summary>
    public void AddMoney(int value)
    {
        _archivedData_Character._totalMoney += value;
        if (_archivedData_Character._totalMoney < 0)
        {
            _archivedData_Character._totalMoney = 0;
        }
        if (value > 0)
        {
            Singleton<GL_TaskSystem>._instance.CheckTask(value, ETaskType.GainMoney);
        }
        Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.Game_Money, new EventParam<int>(value));
        SaveData_Character();
    }

    /// <summary>
    /// Persists the choice, unlike assigning InputType directly.
    /// </summary>
    public void SetInputType(EInputType type)
    {
        InputType = type;
        _archivedData_Character._inputType = (int)type;
        SaveData_Character();
    }

    public EInputType InputType
    {
        get { return _inputType; }
        set {
            _inputType = value;

            // The control-mode scene may not exist. It is refreshed only when it is present.
            Dz_Scene_ControlMode scene = Singleton<GL_SceneData>._instance._controlMode;
            if (scene != null)
            {
                scene.Refresh();
            }
        }
    }

    /// <summary>
    /// The game counter is incremented and saved before the new run data is created. When the
    /// counter reaches 1 (the very first game), the ControlMode UI is shown.
    /// </summary>
    public void StartNewGame()
    {
        _theGameTime = 0;
        _isOpenGift = false;
        AddGameNormalNumber();
        _curGameData = new SCurrentGameData();
        // Reads cap and revive values from the current hero, so the character must already be set
        // up.
        _curGameData.InitData();

        if(_archivedData_Character._gameNumber_Normal == 1){
            Singleton<UI_Diplomats>._instance.ShowUI("ControlMode");
        }
            
    }

    /// <summary>
    /// Only Bag takes a base level, from the hero's backpack; every other type starts at 0. An
    /// active boost adds 1 when isBoost is set, so a backpack of 2 with a boost gives 3.
    /// </summary>
    public int GetItemLevel(EPropsType type,bool isBoost = false)
    {
        int level = 0;
        if (type == EPropsType.Bag)
        {
            level = Mono_Singleton<GL_Character>._instance._hero._backpackNum;
        }
        if(_archivedData_Character._boostTime > -1 && isBoost){
            level++;
        }
        return level;
    }



    /// <summary>
    /// The stored result is read by IsShowBoost.
    /// </summary>
    public void CalculateShowBoost()
    {
        float p = UnityEngine.Random.Range(0f, 1f);
        _isShowBoost = p <= 1f;
    }

    /// <summary>
    /// Hidden while a boost has run for more than 0 seconds. At exactly 0 elapsed it still reports
    /// the stored flag.
    /// </summary>
    public bool IsShowBoost()
    {
        if (_boostRemainSecond > 0)
        {
            return false;
        }
        return _isShowBoost;
    }

    public void AddGameNormalNumber()
    {
        _archivedData_Character._gameNumber_Normal++;
        SaveData_Character();
    }

    /// <summary>
    /// Forwards the day change to the task and wheel systems, then writes the character archive.
    /// </summary>
    public void TheDayPassed()
    {
        Singleton<GL_TaskSystem>._instance.TheDayPassed();
        Singleton<GL_WheelSurf>._instance.TheDayPassed();
        SaveData_Character();
    }

    public void HomeGiftSucceed()
    {
        AddMoney(300);
    }

    /// <summary>
    /// Replaces the archive with defaults (such as 1000 money) and saves it. Init_CharacterData is
    /// not run again, so the box and sign-in systems keep their loaded state.
    /// </summary>
    public void ClearData_Character()
    {
        _archivedData_Character = new ArchivedData_Character();
        SaveData_Character();
    }

    /// <summary>
    /// The setter applies the change to playback immediately and persists it.
    /// </summary>
    public bool AudioOn
    {
        get { return _archivedData_Character._isAudio; }
        set { 
            _archivedData_Character._isAudio = value;
            Mono_Singleton<GL_AudioPlayback>._instance.AudioOnOff(value);
            SaveData_Character();
        }
    }

    public bool BGMAudioOn
    {
        get { return _archivedData_Character._isAudioBGM; }
        set { 
            _archivedData_Character._isAudioBGM = value;
            Mono_Singleton<GL_AudioPlayback>._instance.BGMOnOff(value);
            SaveData_Character();
        }
    }

    public void SetRacing()
    {
        _archivedData_Character._isOpenRacing = true;
        SaveData_Character();
    }

    /// <summary>
    /// The setter casts the enum straight to SUIFW.Language, so the two enums must share numeric
    /// values. LoadArchivedData assigns this property, so loading also writes the character archive
    /// back and broadcasts the change.
    /// </summary>
    public ELanguage Language
    {
        get { return _language; }
        set {
            _language = value;
            SUIFW.LanguageMgr.GetInstance().Language = (SUIFW.Language)_language;

            _archivedData_Character._languageIndex = (int)Language;
            SaveData_Character();
            Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.EID_ChangeLanguage, new EventParam<ELanguage>(value));
        }
    }

    public void ClearData_Skin()
    {
        _archivedData_Skin = new ArchivedData_Skin();
        SaveData_Shin();
    }

    /// <summary>
    /// Writes _skinHeadIndex and saves only when the index actually changes.
    /// </summary>
    public void SetTrailIndex(int index)
    {
        if (index != _archivedData_Skin._skinHeadIndex)
        {
            _archivedData_Skin._skinHeadIndex = index;
            SaveData_Shin();
        }
    }

    public void SetDecorateIndex(int index)
    {
        if (index != _archivedData_Skin._skinCapIndex)
        {
            _archivedData_Skin._skinCapIndex = index;

            SaveData_Shin();
        }
    }

    public void SetHeroIndex(int index)
    {
        if (index != _archivedData_Skin._skinHeroIndex)
        {
            _archivedData_Skin._skinHeroIndex = index;

            SaveData_Shin();
        }
    }

    /// <summary>
    /// Appends without checking for duplicates. The list starts with the default 0, and analytics
    /// fire when it reaches exactly 5 or 10 entries.
    /// </summary>
    public void AddTrailData(int id)
    {
        _archivedData_Skin._unlockHeadList.Add(id);
        SaveData_Shin();

        int count = _archivedData_Skin._unlockHeadList.Count;
       
        if( count == 5 || count == 10){
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Gain_Tail,count);
        }

    }

    public void AddCapData(int id)
    {
        _archivedData_Skin._unlockCapList.Add(id);
        SaveData_Shin();

        int count = _archivedData_Skin._unlockCapList.Count;
       
        if( count == 5 || count == 10){
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Gain_Decorate,count);
        }
        
    }

    public void AddHeroData(int id)
    {
        _archivedData_Skin._unlockHeroList.Add(id);
        SaveData_Shin();

        int count = _archivedData_Skin._unlockHeroList.Count;
       
        if( count == 5 || count == 10){
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Gain_Hero,count);
        }
        
    }

    public void ClearData_Task()
    {
        _archivedData_Task = new ArchivedData_Task();
        SaveData_Task();
    }

    /// <summary>
    /// The character archive loads first because the Language setter saves through its reader. A
    /// missing file marks a first game and sets _tutorialCount to 0 (the class default is -1). The
    /// skin and task archives keep their defaults when absent. The dependent systems start only
    /// after all three archives are chosen.
    /// </summary>
    private void LoadArchivedData()
    {
        _fileReadWirte_Character = new GL_FileReadWirte();
        _fileReadWirte_Character.Init("CharacterData");
        // A null result means no saved file, and the field keeps its initialised default.
        ArchivedData_Character character = (ArchivedData_Character)_fileReadWirte_Character.Read();
        if (character != null)
        {
            _archivedData_Character = character;
        }
        else
        {
            _isFirstGame = true;
            _archivedData_Character._tutorialCount = 0;
        }
        Language = (ELanguage)_archivedData_Character._languageIndex;

        _fileReadWirte_Skin = new GL_FileReadWirte();
        _fileReadWirte_Skin.Init("SkinData");
        ArchivedData_Skin skin = (ArchivedData_Skin)_fileReadWirte_Skin.Read();
        if (skin != null)
        {
            // A saved skin archive may have no hero list. It gets one holding the default 0,
            // matching the ArchivedData_Skin constructor.
            if(skin._unlockHeroList == null){
                skin._unlockHeroList = new List<int>();
                skin._unlockHeroList.Add(0);
            }
            _archivedData_Skin = skin;
        }

        _fileReadWirte_Task = new GL_FileReadWirte();
        _fileReadWirte_Task.Init("TaskData");
        ArchivedData_Task task = (ArchivedData_Task)_fileReadWirte_Task.Read();
        if (task != null)
        {
            _archivedData_Task =task;
        }

        // The skin table and task system are set up before Init_CharacterData, which hands boxes
        // to the box system and starts sign-in.
        Singleton<GL_SkinManager>._instance.ParsingTableSkin();
        Singleton<GL_TaskSystem>._instance.Init(_archivedData_Task);

        Init_CharacterData();

        _totalGameTime = 0.0f;

        Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.TotalGameTime,0);
    }

    /// <summary>
    /// Writes the whole character object through the reader created in LoadArchivedData.
    /// </summary>
    public void SaveData_Character()
    {
        _fileReadWirte_Character.Wirte(_archivedData_Character);
    }

    public void SaveData_Shin()
    {
        _fileReadWirte_Skin.Wirte(_archivedData_Skin);
    }

    public void SaveData_Task()
    {
        _fileReadWirte_Task.Wirte(_archivedData_Task);
    }

    /// <summary>
    /// Offered only with a network connection, when this run has not yet been doubled and when
    /// _isLoadSucceedAD_DoubleReward has been set from outside this class.
    /// </summary>
    public bool IsShow_GameSettlementDouble()
    {
        if (GL_NetworkReachability.IsNetwork() == false)
        {
            return false;
        }
        if (_curGameData._doubleRewardNum >= 1)
        {
            return false;
        }
        return _isLoadSucceedAD_DoubleReward;
    }
    public bool _isLoadSucceedAD_DoubleReward;

    /// <summary>
    /// Keeps the archive's box list in step with the boxes in play, and recreates a null list
    /// first. Remove drops the first entry equal by Equals. Neither branch saves, so the change
    /// reaches disk on the next SaveData_Character call.
    /// </summary>
    public void ChangeBoxData(GL_Box box, bool isDelete)
    {
        if (_archivedData_Character._boxSimpleData == null)
        {
            _archivedData_Character._boxSimpleData = new List<SBoxSimpleData>();
        }
        if (isDelete == false)
        {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Box,"Gain");
            _archivedData_Character._boxSimpleData.Add(box._boxSimpleData);
        }
        else
        {
            _archivedData_Character._boxSimpleData.Remove(box._boxSimpleData);
        }
    }
}

/// <summary>
/// A new skin archive selects item 0 and lists it as unlocked in each of the three categories.
/// </summary>
[Serializable]
public class ArchivedData_Skin
{
    public int _skinHeadIndex;
    public int _skinCapIndex;
    public int _skinHeroIndex;
    public List<int> _unlockHeadList = new List<int>();
    public List<int> _unlockCapList = new List<int>();
    public List<int> _unlockHeroList = new List<int>();

    public ArchivedData_Skin()
    {
        _skinHeadIndex = 0;
        _unlockHeadList.Add(0);
        _skinCapIndex = 0;
        _unlockCapList.Add(0);
        _skinHeroIndex = 0;
        _unlockHeroList.Add(0);
    }
}

/// <summary>
/// Defaults for a new player: 1000 money, a boost time of -1 (inactive), both audio channels on and
/// a tutorial count of -1.
/// </summary>
[Serializable]
public class ArchivedData_Character
{
    public int _totalMoney = 1000;
    public int _bestScore;
    public double _boostTime = -1;
    public int _freeRocketNum;
    public int _inputType;
    public int _languageIndex;
    public bool _isAudio = true;
    public bool _isAudioBGM = true;
    public bool _isOpenRacing;
    public int _gameNumber_Normal;
    public int _gameNumber_Racing;
    public List<SBoxSimpleData> _boxSimpleData = new List<SBoxSimpleData>();
    public SSignInData _signInData;
    public int _wheelSurfIndex = 1;
    public List<int> _theDayGainReward = new List<int>();
    public bool _isGainChristmasGift;
    public int _slotsIndex;
    public bool _isFirstLoginFB = true;
    public bool _isFirstBox = true;
    public int _tutorialCount = -1;
}

/// <summary>
/// Both lists are handed to GL_TaskSystem.Init when loading.
/// </summary>
[Serializable]
public class ArchivedData_Task
{
    public List<STaskSimpleData> _dailyTaskList = new List<STaskSimpleData>();
    public List<STaskSimpleData> _normalTaskList = new List<STaskSimpleData>();
}

/// <summary>
/// Stats for one run. StartNewGame creates a fresh instance, and GameDataSettlement reads it.
/// </summary>
public class SCurrentGameData
{
    public float _gameTime;
    public int _moneyNum;
    public int _rowNum;
    public int _extraReviveNum;
    public int _vipReviveNum;
    public int _reviveNum;
    public int _curCapNum;
    public int _maxCapNum;
    public int _doubleRewardNum;
    public bool _isPlayBGM = false;

    public int _boxWoodenNum;
    public int _boxSilverNum;
    public int _boxGoldNum;
    public int _gainGemNum;
    public int _gainSpikeweedNum;
    public int _gainCapNum;
    public int _gainMagnetNum;
    public int _gainBombNum;
    public int _gainGemBagNum;
    public int _gainToxicSmogNum;
    public int _gainRocketNum;
	
	public bool _isBest;
	
    /// <summary>
    /// Resets only the core counters; the box and gain counters are zero only because StartNewGame
    /// builds a new object. One VIP revive is granted when the no-ads purchase is active.
    /// </summary>
    public void InitData()
    {
        _gameTime = 0;
        _moneyNum = 0;
        _rowNum = 0;
        _reviveNum = 0;
        _doubleRewardNum = 0;

        _curCapNum = Mono_Singleton<GL_Character>._instance._hero._curCapNum;
        _maxCapNum = Mono_Singleton<GL_Character>._instance._hero._maxCapNum;
        Mono_Singleton<GL_Character>._instance.RefreshCapState(_curCapNum);
        _extraReviveNum = Mono_Singleton<GL_Character>._instance._hero._extraReviveNum;
        _vipReviveNum = (Singleton<GL_IAP_Logic>._instance._isNoAds ? 1 : 0);
        _isPlayBGM = true;
    }

    /// <summary>
    /// The event sends the new total, whereas ChangeMoneyNum sends only the change.
    /// </summary>
    public void ChangeRowNum(int value)
    {
        _rowNum += value;
        Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.Playing_RowNum, new EventParam<int>(_rowNum));
        Mono_Singleton<GL_Camera>._instance.RefreshCameraRotate(_rowNum);
       
    }

    public void ChangeMoneyNum(int value)
    {
        _moneyNum += value;
        Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.Playing_Money, new EventParam<int>(value));
    }

    /// <summary>
    /// Returns true only when damage arrives with no caps left, after handing the hit to
    /// Collider_Barrier. Damage is ignored while invincible, and gains are ignored at the maximum.
    /// For example, 2 of 3 caps with -1 becomes 1 and plays the hurt sound, while 3 of 3 with +1
    /// changes nothing.
    /// </summary>
    public bool ChangeCapNum(int value)
    {
        if (Mono_Singleton<GL_Character>._instance._invincibleTimer > 0 && value < 0)
        {
            return false;
        }
        if (_curCapNum == 0 && value < 0)
        {
            Mono_Singleton<GL_Character>._instance.Collider_Barrier();
            return true;
        }
        else if (_curCapNum != _maxCapNum || value < 0)
        {
            if (value < 0)
            {
                Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Hurt);
            }
            _curCapNum += value;
            Mono_Singleton<GL_Character>._instance.RefreshCapState(_curCapNum);
            Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.Playing_CapNum, new EventParam<int>(_curCapNum));
        }

        return false;
    }

    /// <summary>
    /// Needs a preloaded "Revive" ad and allows one ad revive per run. It consumes nothing;
    /// ChangeReviveNum records the use.
    /// </summary>
    public bool CheckRevive()
    {
        if (Singleton<GL_AD_Logic>._instance.PreloadAvailableAD("Revive") == false)
        {
            return false;
        }
        if (_reviveNum >= 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Each call that returns true spends one extra revive.
    /// </summary>
    public bool CheckExtraRevive()
    {
        if (_extraReviveNum > 0)
        {
            _extraReviveNum--;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the live no-ads flag again as well as the count set in InitData, and spends one
    /// revive on success.
    /// </summary>
    public bool CheckVipRevive()
    {
        if (Singleton<GL_IAP_Logic>._instance._isNoAds == false)
        {
            return false;
        }

        if (_vipReviveNum > 0)
        {
            _vipReviveNum--;
            return true;
        }
        return false;
    }

    public void ChangeReviveNum()
    {
        _reviveNum++;
    }

    public void ChangeDoubleRewardNum()
    {
        _doubleRewardNum++;
    }

    /// <summary>
    /// Stores the flag, then refreshes or stops background music to match it.
    /// </summary>
    public void SetPlayBGM(bool set)
    {
        _isPlayBGM = set;

        if (set)
        {
            Mono_Singleton<GL_AudioPlayback>._instance.BGM_Refresh();
        }
        else
        {
            Mono_Singleton<GL_AudioPlayback>._instance.BGM_Stop();
        }
    }

    /// <summary>
    /// Box qualities other than these three are not counted.
    /// </summary>
    public void AddBoxNum(GL_Props_Box box)
    {
        if (box.BoxType == EItemQuality.Wooden)
        {
            _boxWoodenNum++;
        }
        else if (box.BoxType == EItemQuality.Silver)
        {
            _boxSilverNum++;
        }
        else if (box.BoxType == EItemQuality.Gold)
        {
            _boxGoldNum++;
        }
    }

    /// <summary>
    /// Gems count only in Normal mode, and prop types not listed here are ignored.
    /// </summary>
    public void GainProps(EPropsType type)
    {
        switch (type)
        {
            case EPropsType.Gem:
                if (Mono_Singleton<GL_Game>._instance.GameMode == EGameMode.Normal)
                {
                    _gainGemNum++;
                }
                break;
            case EPropsType.Spikeweed:
                _gainSpikeweedNum++;
                break;
            case EPropsType.Cap:
                _gainCapNum++;
                break;
            case EPropsType.Magnet:
                _gainMagnetNum++;
                break;
            case EPropsType.Bomb:
                _gainBombNum++;
                break;
            case EPropsType.GemBag:
                _gainGemBagNum++;
                break;
            case EPropsType.ToxicSmog:
                _gainToxicSmogNum++;
                break;
            case EPropsType.Rocket:
                _gainRocketNum++;
                break;
        }
    }
}
