/*
 * Runs a wheel popup whose reward cells are the wheel's children named 1, 2 and so on. A paid
 * click gets a reward index from the wheel surf logic, StartTurnWheel turns that index into a
 * target angle, and Wheel3 rotates the wheel there. The completion callback then settles and shows
 * the reward. _isTurn blocks spinning and closing during a spin, and _clickFlag blocks the paid
 * button briefly after an ad click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SUIFW;
public class UI_Interface_LuckyWheel : BaseUIForm
{
    [Tooltip("宝箱list")]
    public List<Sprite> _boxSp;

    [Tooltip("金币sp")]
    public Sprite _coinSp;

    bool _isTurn = false;

    [Tooltip("旋转时间-最小")]
    public float _initSpeedMin;
    [Tooltip("旋转时间-最大")]
    public float _initSpeedMax;

    [Tooltip("额外旋转360的次数-最小")]
    public int _wheel360TimesMin;
    [Tooltip("额外旋转360的次数-最大")]
    public int _wheel360TimesMax;

    public AnimationCurve _curveAngleToTime;

    public AnimationCurve _curveWheel3;
    /// <summary>
    /// The angle that the next spin lerps from. It is stored from eulerAngles.z, which reads back
    /// within 0..360, so a spin to 894 stores 174.
    /// </summary>
    float _lastValue;

    Transform _wheel;

    Text _btnPrice;
    Button _btnAD;
    Button _btnNormal;



    /// <summary>
    /// Whether a Gift ad was preloaded at the last check. The ad button plays an ad only when this
    /// is true.
    /// </summary>
    bool _isLoadAD;


    float _timer = 0;
    bool _clickFlag = false;
    List<UI_InterfaceCell_LuckyWheel> _listReward = new List<UI_InterfaceCell_LuckyWheel>();

    /// <summary>
    /// How many seconds _clickFlag stays set after SetClickFlag.
    /// </summary>
    float _endTimer = 0.5f;
    
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        this.RigisterButtonObjectEvent("btn_go", (go) => 
        {
            if (_clickFlag)
                return;
            if(_isTurn)
                return;


            // When spins are no longer offered, the popup closes instead of spinning.
            if (!Singleton<GL_WheelSurf>._instance.IsShowWheelSurf)
            {
                CloseUIForm();
                return;
            }

            // 正常支付
            int index = Singleton<GL_WheelSurf>._instance.UI_StartWheelSurf(false);
            // A negative index means the paid start did not go through, so nothing spins.
            if (index >= 0)
                StartTurnWheel(index);
        });

        this.RigisterButtonObjectEvent("btn_close", (go) =>
        {
            Btn_Back();
        });

        this.RigisterButtonObjectEvent("btn_ad", (go) =>
        {
            // Set before the other checks, so the paid button ignores clicks for _endTimer seconds
            // even if this ad click is then rejected.
            SetClickFlag();
            if (_isTurn)
                return;

            if (!Singleton<GL_WheelSurf>._instance.IsShowWheelSurf)
            {
                CloseUIForm();
                return;
            }

            //广告
            if (_isLoadAD)
                Singleton<GL_AD_Logic>._instance.PlayAD("Gift");
        });

        this.RigisterButtonObjectEvent("root", (go) =>
        {
            Btn_Back();
        });
        

        _wheel = UnityHelper.FindTheChildNode(gameObject, "wheel");

        _btnPrice = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_go");
        _btnAD = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_ad");
        _btnNormal = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_go");

    }

    /// <summary>
    /// Both the close button and the root background come here, and both are ignored while _isTurn
    /// is set.
    /// </summary>
    private void Btn_Back()
    {
        //点击过快，这时点击返回会判定为没有广告了 直接关闭了      
        if (_isTurn)
            return;

        CloseUIForm();
    }
    public override void onUpdate()
    {
       

    }
    public override void Refresh()
    {
        _wheel.rotation = Quaternion.identity;
        _listReward.Clear();

        var rewardList = Singleton<GL_WheelSurf>._instance._rewardList;
        for (int i = 0; i < rewardList.Count; i++)
        {
            // The wheel must have a child named i+1 for every reward, or GetComponent is called on
            // null.
            var go = _wheel.Find((i + 1).ToString());
            var cell = go.GetComponent<UI_InterfaceCell_LuckyWheel>();

            switch (rewardList[i]._rewardType)
            {
                case ERewardType.Box:
                    // A box reward's value is also its index into _boxSp, so it must be below
                    // _boxSp.Count.
                    rewardList[i]._rewardSprite = _boxSp[rewardList[i]._rewardValue];
                    break;
                case ERewardType.Gold:
                    rewardList[i]._rewardSprite = _coinSp;
                    break;
                // The other reward types keep whatever sprite their data already has.
                case ERewardType.SkinTrailer:
                    break;
                case ERewardType.SkinDecorate:
                    break;
                case ERewardType.Hero:
                    break;

                default:
                    break;
            }

            cell.Init(rewardList[i]);
            _listReward.Add(cell);

        }

        _btnPrice.text = Singleton<GL_WheelSurf>._instance.WheelPrice.ToString();

        this._isLoadAD = Singleton<GL_AD_Logic>._instance.PreloadAvailableAD("Gift");
        _btnAD.interactable = this._isLoadAD;

        int curMoney = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;
        _btnNormal.interactable = Singleton<GL_WheelSurf>._instance.WheelPrice <= curMoney;


        bool isShow = Singleton<GL_WheelSurf>._instance.IsShowWheelSurf;
        // Both buttons are also disabled whenever spins are not currently offered.
        _btnAD.interactable &= isShow;
        _btnNormal.interactable &= isShow;
        

    }

    public override void RefreshLanguage()
    {
    }

    public void Update()
    {
        if (_clickFlag)
        {
            if (_timer > _endTimer)
                _clickFlag = false;
            _timer += Time.deltaTime;
        }

    }

    void SetClickFlag()
    {
        _timer = 0;
        _clickFlag = true;
    }

    #region 

    public  void StartTurnWheel(int rewardIndex)
    {
        Debug.Log("reward : " + rewardIndex);
        _isTurn = true;
        _btnPrice.text = Singleton<GL_WheelSurf>._instance.WheelPrice.ToString();
        float finallyValue = 0;
        // Treats the wheel as 72-degree slots, five per turn: index 1 lands 10 to 64 degrees in,
        // and each later index lands 72 further on. Both integer ranges exclude their upper bound.
        // For example, index 3 with offset 30 and two extra turns gives 144+30+720 = 894.
        finallyValue += (rewardIndex - 1) * 72 + UnityEngine.Random.Range(10, 65);
        finallyValue += 360 * UnityEngine.Random.Range(_wheel360TimesMin, _wheel360TimesMax);
        Debug.Log(finallyValue);

        StartCoroutine(Wheel3(finallyValue,()=> {

            // The close is issued, but the settlement below still runs in the same callback.
            if (!Singleton<GL_WheelSurf>._instance.IsShowWheelSurf)
            {
                CloseUIForm();
            }

            var rewardData = Singleton<GL_WheelSurf>._instance.UI_SettleWheelSurf();
           
			// Gold goes to the Reward display with its amount. Any other type opens BoxReward,
			// whose callback checks ad availability again.
			if (rewardData._rewardType != ERewardType.Gold)
            {
                var data = new Data_Reward();

                data._value = rewardData._rewardValue;

                data._boxType = EItemQuality.Gold;
                data._sprite = rewardData._rewardSprite;
                data._rewardType = rewardData._rewardType;


                data.action = () =>
                {
                    this._isLoadAD = Singleton<GL_AD_Logic>._instance.PreloadAvailableAD("Gift");
                    _btnAD.interactable = this._isLoadAD;
                    Debug.Log("获取奖励!");
                };

                OpenUIForm("BoxReward", data);


            }
            else
            {
                Singleton<UI_Diplomats>._instance.ShowUI("Reward", rewardData._rewardValue );
            }

            int curMoney = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;
            _btnNormal.interactable = Singleton<GL_WheelSurf>._instance.WheelPrice <= curMoney;

            for (int i = 0; i < _listReward.Count; i++)
            {
                _listReward[i].Refresh();
            }

            // Cleared right after the reward UI opens, not when the player dismisses it.
            _isTurn = false;
        }));
    }
    /// <summary>
    /// Spins with constant deceleration. It picks a starting speed in degrees per second and uses a
    /// = v²/2d so the speed reaches zero after distance d, which takes 2d/v seconds; for example,
    /// speed 360 and distance 720 give a = 90 and 4 seconds. Because it steps once per frame, the
    /// final angle only approximates d.
    /// </summary>
    IEnumerator Wheel(float finallyValue, Action action = null)
    {
        float speed =  UnityEngine.Random.Range(_initSpeedMin, _initSpeedMax);

        //加速度
        float a = (speed * speed) / (2 * finallyValue);
        float time = speed / a;
        while (time >= 0)
        {
            float v = Time.deltaTime * speed;
            _wheel.eulerAngles += Vector3.forward * v;
            time -= Time.deltaTime;

            speed -= a * Time.deltaTime;

            finallyValue -= v;
            yield return null;
        }

        _lastValue = this._wheel.transform.eulerAngles.z;

        if (action != null)
            action();
        yield return null;
    }

    /// <summary>
    /// The duration comes from _curveAngleToTime at the target angle. Each frame advances the timer
    /// by one fortieth of the time left, so for an endTime of 2 the first step is 0.05, and the
    /// timer jumps to the end once 0.008 or less remains.
    /// </summary>
    IEnumerator Wheel2(float finallyValue,Action action = null)
    {
        float timer = 0;

        float endTime = _curveAngleToTime.Evaluate(finallyValue);

        while (timer < endTime)
        {
            var v = Mathf.Lerp(_lastValue, finallyValue, timer / endTime);

            _wheel.eulerAngles = new Vector3(0,0,v);
            if (endTime - timer <= 0.008f)
            {
                var temp = (finallyValue - _lastValue) * (endTime - timer);
                timer = endTime;


            }
            else
            {
                timer += (endTime - timer) / 40;


            }
            yield return null;
        }


        _lastValue = this._wheel.transform.eulerAngles.z;

        if (action != null)
            action();
        yield return null;

    }




    /// <summary>
    /// A fixed four-second spin. _curveWheel3 is read at elapsed seconds and clamped by Lerp, so
    /// the wheel lands on finallyValue only if the curve reaches 1 by the last frame.
    /// </summary>
    IEnumerator Wheel3(float finallyValue, Action action = null)
    {
        float timer = 0;

        float endTime = 4;

        while (timer <= endTime)
        {
            float progress = _curveWheel3.Evaluate(timer);
            var v = Mathf.Lerp(_lastValue, finallyValue, progress);
            _wheel.eulerAngles = new Vector3(0, 0, v);

            timer += Time.deltaTime;
            yield return null;
        }


        _lastValue = this._wheel.transform.eulerAngles.z;

        if (action != null)
            action();
        yield return null;

    }
    #endregion
}
