/*
 * Drives the home screen: it wires every home button, keeps money, best score, skin preview, prize
 * and golden-mode buttons in step with the game singletons, and animates a fold-out settings
 * panel. Refresh pulls all displayed values and also opens the tutorial while the saved tutorial
 * count is below three. onUpdate runs each frame to show the task marker, spin the wheel button
 * while the wheel is offered, and pause the bee whenever another form is stacked on top. The
 * settings sub-buttons act and then replay the same panel animation, which flips the shared
 * _settingOn flag when it finishes, so each press closes an open panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;
using System.Collections;
using System.Collections.Generic;
using Stores;

public class UI_Interface_Start : BaseUIForm
{
    /// <summary>
    /// Inspector animation values; nothing in this class reads them.
    /// </summary>
    public float _animSpeed = 5;
    public float _animOffset = 500;
    public float _animTimer = 1;
    public Transform _top;
    public Transform _center;
    public Transform _bottom;
    /// <summary>
    /// Money value last shown, used as the start of the next count-up animation.
    /// </summary>
    public int _curMoney;
    private UI_Interface_HourGlass _hourGlass;
    private BeeMove _bee;
    private GameObject _settings_gdpr;
    private GameObject img_mark;
    private Button _btnWheel;
    /// <summary>
    /// Panel heights for the settings fold-out; Refresh always picks the first one as the real
    /// height.
    /// </summary>
    private float _settingsVerLengthCN = 804;
    private float _settingVerLengthENG = 944;
    private float _settingsVerLengthReal = 0;
    private float _settingsMoveSpeed = 5;
    private Transform _btn_wheel;
    /// <summary>
    /// True while the settings panel is open; the animation uses it to pick its direction.
    /// </summary>
    private bool _settingOn;
    /// <summary>
    /// Interpolation progress of the settings animation, from 0 to 1, reset when the animation
    /// completes.
    /// </summary>
    private float _timer = 0f;

    public override void onUpdate()
    {
        img_mark.SetActive(GL_TaskSystem._instance._isShowTaskTips > 0);
        // Spins the wheel button at 100 degrees per second around Z, in the negative direction,
        // only while the lucky wheel is offered.
        if (_btn_wheel != null && ( GL_WheelSurf._instance.IsShowWheelSurf))
        {
            _btn_wheel.Rotate(Vector3.forward * Time.deltaTime * (-100f));
        }
        // More than one visible form means a popup covers the home screen, so the bee is stopped;
        // otherwise it is re-enabled.
        if (UIManager.GetInstance().ShowCurrentUIFormsCount() > 1)
        {
            _bee.Stop();
        }
        else
        {
            _bee.gameObject.SetActive(true);
        }
    }

    #region CallBack
    public override void Init()
    {
        // ReverseChange show mode, normal type and penetrable backdrop, unlike the popups this
        // screen opens.
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForms_Type = UIFormType.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Pentrate;
        _btn_wheel = UnityHelper.FindTheChildNode(gameObject, "btn_wheel");
        #region
        RigisterButtonObjectEvent("btn_settings", (go) => { StartCoroutine(Btn_Settings()); });
        // The settings sub-buttons first apply their action, then rerun Btn_Settings, which folds
        // the open panel back up.
        RigisterButtonObjectEvent("btn_music", (go) => { Btn_Music(); StartCoroutine(Btn_Settings()); });
        RigisterButtonObjectEvent("btn_sound", (go) => { Btn_Sound(); StartCoroutine(Btn_Settings()); });
        RigisterButtonObjectEvent("btn_touch", (go) => { Btn_Touch(); StartCoroutine(Btn_Settings()); });
        RigisterButtonObjectEvent("btn_classic", (go) => { Btn_ClassicMode(); });
        RigisterButtonObjectEvent("btn_speed", (go) => { Btn_SpeedMode(); });
        RigisterButtonObjectEvent("btn_items", (go) => { Btn_Items(); });
        RigisterButtonObjectEvent("btn_me", (go) => { GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits, "Home_Me"); Btn_Me(); });
        RigisterButtonObjectEvent("btn_store", (go) => { GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits,"Store"); Btn_Store(); });
        RigisterButtonObjectEvent("btn_prize", (go) => { GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits, "Task"); OpenUIForm("Quest", null); });
        RigisterButtonObjectEvent("btn_gdpr", (go) => { OpenUIForm("UserPolicy"); StartCoroutine(Btn_Settings()); });
        RigisterButtonObjectEvent("btn_language", (go) => { OpenUIForm("Language"); StartCoroutine(Btn_Settings()); });
        // The sign-in button only records analytics and asks the sign-in system to load its data;
        // the popup itself is not opened here.
        RigisterButtonObjectEvent("btn_signIn7", (go) => { GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits, "SignIn"); GL_SignInSystem._instance.LoadSignInData(true); StartCoroutine(Btn_Settings()); });
        RigisterButtonObjectEvent("root_box", (go) => { GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits, "Home_Box"); Btn_Box(); });
        RigisterButtonObjectEvent("bee_root", (go) => {  });
        RigisterButtonObjectEvent("btn_wheel", (go) => { GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits, "LuckyWheels"); OpenUIForm("LuckyWheel"); });
        RigisterButtonObjectEvent("btn_test", (go) => { Btn_Items(); });
        RigisterButtonObjectEvent("btn_test2", (go) => { Dz_FB_View._instance.LogoutFB(); });
        #endregion

        _curMoney = GL_CoreData._instance._archivedData_Character._totalMoney;
        _hourGlass = UnityHelper.GetTheChildNodeComponetScripts<UI_Interface_HourGlass>(gameObject, "root_box");
        _bee = UnityHelper.GetTheChildNodeComponetScripts<BeeMove>(gameObject, "bee");
        _settings_gdpr = UnityHelper.FindTheChildNode(gameObject, "btn_gdpr").gameObject;
        img_mark = UnityHelper.FindTheChildNode(gameObject, "img_mark").gameObject;
        _btnWheel = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_wheel");

        GL_GameEvent._instance.RegisterEvent(EEventID.EID_ChangeLanguage, ChangeLanguage);
        // Keeps the best-score label current when the game raises a new best score, without a full
        // Refresh.
        GL_GameEvent._instance.RegisterEvent(EEventID.Game_BestScore, (param)=> { RefreshBestScore(); });

        // The bee is only started when the lucky wheel is available at initialization.
        if (GL_WheelSurf._instance.IsShowWheelSurf)
        {
            _bee.GoBee();
        }
    }

    private void ChangeLanguage(EventParam param = null)
    {
    }

    public override void Refresh()
    {
        //实时刷新的内容
        RefreshMoney();
        RefreshPrize();
        RefreshSettings();
        RefreshBestScore();
        RefreshMeView();
        RefreshGoldenMode();
        RefreshBoxCountdown(GL_BoxSystem._instance.UI_BoxFloatingIcon());
        // Once all seven days have been signed, the sign-in entry is hidden.
        if (GL_SignInSystem._instance._signInData._yetSignInNumber >= 7)
        {
            UnityHelper.FindTheChildNode(gameObject, "btn_signIn").gameObject.SetActive(false);
        }
        // Height the panel animation grows to; set before any settings press can run the
        // coroutine.
        _settingsVerLengthReal = _settingsVerLengthCN;
        _settings_gdpr.SetActive(false);
        
        // Tutorial counts 0, 1 and 2 open the tutorial form; 3 and above leave the home screen
        // alone.
        switch (GL_CoreData._instance._archivedData_Character._tutorialCount)
        {
            case 0:
            case 1:
            case 2:
            {
                OpenUIForm("Tutorial");
            }
            break;
            default:
                break;
        }
    }

    public override void RefreshLanguage()
    {
    }

    #endregion

    public override void Hiding()
    {
        base.Hiding();
        // Leaving for any state other than GameMain stops the bee and turns off its click effect.
        if (GL_Game._instance.GameState != EGameState.GameMain)
        {
            _bee.Stop();
            _bee.ClickEffect(false);
        }
    }

    #region XXXXXX
    /// <summary>
    /// 更新总钱数
    /// </summary>
    private void RefreshMoney()
    {
        // Counts up from the last shown value to the saved total over one second; the coroutine is
        // run by the UI manager, and each callback writes the current step and records the target
        // as the new shown value.
        Text t_money = UnityHelper.GetTheChildNodeComponetScripts<Text>(_top.gameObject, "t_coinNum");
        int money = GL_CoreData._instance._archivedData_Character._totalMoney;
        UIManager.GetInstance().ContinueCoroutine(UnityHelper.NumChange(_curMoney, money, 1f, (obj) => {
            if (t_money != null) {
                t_money.text = obj.ToString();
            }
            _curMoney = money; }));
    }

    /// <summary>
    /// 刷新设置的内容
    /// </summary>
    private void RefreshSettings()
    {
        // On/off icon pairs are kept mutually exclusive so exactly one of each pair shows.
        bool bgmAudioOn = GL_CoreData._instance.BGMAudioOn;
        bool audioOn = GL_CoreData._instance.AudioOn;
        UnityHelper.FindTheChildNode(_top.gameObject, "obj_music_on").gameObject.SetActive(bgmAudioOn);
        UnityHelper.FindTheChildNode(_top.gameObject, "obj_music_off").gameObject.SetActive(!bgmAudioOn);
        UnityHelper.FindTheChildNode(_top.gameObject, "obj_sound_on").gameObject.SetActive(audioOn);
        UnityHelper.FindTheChildNode(_top.gameObject, "obj_sound_off").gameObject.SetActive(!audioOn);
    }

    /// <summary>
    /// Animates the settings panel in one direction per call: it opens when _settingOn is false and
    /// closes when it is true. Both the image fill and its height lerp by _timer, which grows by
    /// deltaTime × 5 per frame, so at 60 fps it needs about twelve frames; with a height of 804, t
    /// = 0.5 gives 402.
    /// </summary>
    private IEnumerator Btn_Settings()
    {
        Image img = UnityHelper.GetTheChildNodeComponetScripts<Image>(_top.gameObject, "settings_root");
        if (img != null)
        {
            bool timeDown = true;
            while (timeDown)
            {
                _timer += Time.deltaTime * _settingsMoveSpeed;
                img.fillAmount = Mathf.Lerp(_settingOn ? 1 : 0, _settingOn ? 0 : 1, _timer);
                img.GetComponent<RectTransform>().sizeDelta = new Vector2(124, Mathf.Lerp(_settingOn ? _settingsVerLengthReal : 0, _settingOn ? 0 : _settingsVerLengthReal, _timer));
                
                // Stops once the fill reaches its end value; Mathf.Lerp clamps t, so the last
                // frame lands exactly on 0 or 1.
                timeDown = _settingOn ? img.fillAmount > 0 : img.fillAmount < 1;
                yield return null;
            }
            // Only a completed run resets the timer and flips the open state, so the next press
            // plays the opposite direction.
            if ((img.fillAmount <= 0 && _settingOn) || (img.fillAmount >= 1 && !_settingOn))
            {
                _timer = 0;
                _settingOn = !_settingOn;
            }
        }
        yield return null;
    }
    
    private void Btn_Music()
    {
        // Flips the saved music flag, then sets the icons from the new value.
        GL_CoreData._instance.BGMAudioOn = !GL_CoreData._instance.BGMAudioOn;
        UnityHelper.FindTheChildNode(gameObject, "obj_music_on").gameObject.SetActive(GL_CoreData._instance.BGMAudioOn);
        UnityHelper.FindTheChildNode(gameObject, "obj_music_off").gameObject.SetActive(!GL_CoreData._instance.BGMAudioOn);
        Debug.Log("Btn Music!" + !GL_CoreData._instance.BGMAudioOn);
    }

    private void Btn_Sound()
    {
        GL_CoreData._instance.AudioOn = !GL_CoreData._instance.AudioOn;
        UnityHelper.FindTheChildNode(gameObject, "obj_sound_on").gameObject.SetActive(GL_CoreData._instance.AudioOn);
        UnityHelper.FindTheChildNode(gameObject, "obj_sound_off").gameObject.SetActive(!GL_CoreData._instance.AudioOn);
        Debug.Log("Btn Sound!" + !GL_CoreData._instance.AudioOn);
    }
    private void Btn_Touch()
    {
        OpenUIForm("ControlMode", null);
        Debug.Log("Open Touch UI");
    }

    /// <summary>
    /// 刷新最高纪录
    /// </summary>
    private void RefreshBestScore()
    {
        int bestScore = GL_CoreData._instance._archivedData_Character._bestScore;
        Text t_bestScore = UnityHelper.GetTheChildNodeComponetScripts<Text>(_center.gameObject, "t_bestScores");
        if (t_bestScore != null)
        {
            t_bestScore.text = bestScore.ToString();
        }
    }
   
    #endregion

    private void RefreshPrize()
    {
        Transform btn_prize = UnityHelper.FindTheChildNode(gameObject, "btn_prize");
        // The prize button is visible only while the gift has not been opened.
        if (this.IsShowPrize())
        {
            btn_prize.gameObject.SetActive(true);
        }
        else
        {
            btn_prize.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 因为广告加载可能失败，根据广告是否可用设置按钮锁或者可点击
    /// </summary>
    public void RefreshGoldenMode()
    {
        Button btn = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_speed");
        if (btn != null)
        {
            // Asks whether the golden-mode ad is ready: the button is enabled only when it is, and
            // the lock overlay shows when it is not.
            bool adLoading = GL_AD_Logic._instance.PreloadAvailableAD("GoldenMode");
            //加载成功
            btn.interactable = adLoading;
            Transform lockRoot = UnityHelper.FindTheChildNode(btn.gameObject, "lock_root");
            if (lockRoot != null)
            {
                lockRoot.gameObject.SetActive(!adLoading);
            }
        }
    }

    public bool IsShowPrize()
    {
        return !GL_CoreData._instance._isOpenGift;
    }

    private void RefreshMeView()
    {
        // Button and cap images show the currently selected hero and cap skins, looked up by index
        // in the skin manager.
        int heroIndex = GL_SkinManager._instance._curSkinHeroIndex;
        Image btn_me = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "btn_me");
        btn_me.overrideSprite = GL_SkinManager._instance.GetHeroData(heroIndex)._sprite;

        int capIndex = GL_SkinManager._instance._curSkinCapIndex;
        Image img_cap = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_cap");
        img_cap.overrideSprite = GL_SkinManager._instance.GetDecorateData(capIndex)._sprite;
    }
    /// <summary>
    /// 沙漏倒计时的展示效果
    /// </summary>
    /// <param name="state"></param>
    private void RefreshBoxCountdown(SBoxFloatingIcon state)
    {
        
        // Passes the box system's floating-icon state to the hourglass so it can show the
        // countdown; skipped if no hourglass was found.
        if (_hourGlass != null)
        {
            _hourGlass.Init(state);
        }

    }

    private void Btn_Prize()
    {

    }
    #region 切换游戏模式
    private void Btn_ClassicMode()
    {
        // Classic mode only switches the game state to GamePrepare; the state change drives the
        // rest.
        GL_Game._instance.GameState = EGameState.GamePrepare;
        Debug.Log("open classic mode");
    }

    private void Btn_SpeedMode()
    {
        GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Hits, "GoldMode");
        // Golden mode starts by playing the "GoldenMode" ad rather than changing state here.
        GL_AD_Logic._instance.PlayAD("GoldenMode");
        Debug.Log("open golden mode");
    }
    #endregion
    private void Btn_Items()
    {
        // The ranking needs a Facebook link, so unlinked players get the connect screen instead.
        if (Dz_FB_View._instance.IsConnectFB())
        {
            OpenUIForm("Ranking");
        }
        else
        {
            OpenUIForm("ConnectFB");
        }
    }

    private void Btn_Me()
    {
        OpenUIForm("EditRole");
        Debug.Log("open the me!");
    }

    private void Btn_Store()
    {
        OpenUIForm("InternalPurchase");
        Debug.Log("open the store");
    }

    private void Btn_Box()
    {
        // The EditRole form is opened before it is looked up and cast, then its box action is
        // triggered directly.
        OpenUIForm("EditRole");
        UI_Interface_EditRole ui_editRole = (UIManager.GetInstance().GetUI("EditRole") as UI_Interface_EditRole);
        ui_editRole.Btn_Box();
    }

    /// <summary>
    /// 开关蜜蜂的点击特效
    /// </summary>
    /// <param name="b"></param>
    public void Bee_ClickEffect(bool b)
    {
        _bee.ClickEffect(b);

    }

}
