/*
 * Runs a slot-style draw popup. The draw button gets the reward from the slots logic first, puts
 * its sprite on row 0 and filler avatars on the other rows, and then scrolls every row for four
 * seconds. When the rows finish, it opens BoxReward, and that form's callback settles the reward
 * and restores the idle view. The _isGo flag locks both buttons from the start of a draw until
 * that callback clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SUIFW;




public class UI_Interface_LuckDraw : BaseUIForm
{
    /// <summary>
    /// Set by CalculationReward on each draw. RefreshGroup and the reward callback both read it, so
    /// it must be assigned before either of them runs.
    /// </summary>
    private SBoxRewardData _data;

    [Tooltip("实际循环的tr - group")]
    public GameObject _group;
    [Tooltip("重置次数，速度曲线")]
    public AnimationCurve _CurveTimesV;

    [Tooltip("重置点")]
    public float _resettingTrY;
    [Tooltip("终止点")]
    public float _endingTrY;
    [Tooltip("目标点")]
    public float _targetTrY;

    private List<Transform> _listTr = new List<Transform>();
    private List<float> _listY = new List<float>();

    private Sprite[] _avatorArr;

    /// <summary>
    /// The wrap span, _endingTrY minus _resettingTrY. Draw2 takes each row's y modulo this value,
    /// so the rows loop inside that band; a span of zero would make every y NaN.
    /// </summary>
    float _dis = 0;


    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;


        //抽奖按钮
        RigisterButtonObjectEvent("btn_draw", (go) => 
        {

            if (_isGo)
                return;

            Singleton<GL_CoreData>._instance._curGameData.SetPlayBGM(false);
            Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Slots);
            // The reward is decided here, before any animation starts, because RefreshGroup shows
            // its sprite on row 0.
            _data = Singleton<GL_HeroSlots>._instance.CalculationReward();

            _showImg.gameObject.SetActive(false);
            _group.gameObject.SetActive(true);
            RefreshGroup();
            Go();

            _isGo = true;

        });

        RigisterButtonObjectEvent("btn_back", (go) => 
        {

            if (_isGo)
                return;

            CloseUIForm();

        });


        _showImg = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_refresh");
        _targetImg = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject,"1"); //目标图片
        _btnGo = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject,"btn_draw");
        _btnText = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject,"t_cost");
        // Filler sprites for the rows other than row 0. RefreshGroup only fills rows whose index
        // is below this array's length.
        _avatorArr = Resources.LoadAll<Sprite>(this._avatorPath); 

        
        //End - Start = Did
        _dis = _endingTrY - _resettingTrY;

        InitGroup();
    }


    private void Go()
    {
        // The integer Random.Range excludes 12, so each row travels 5 to 11 whole spans; for
        // example, times 7 with _dis 600 gives 4200.
        int times = UnityEngine.Random.Range(5, 12);
        float endValue = times * _dis;
        StartCoroutine(GOGO(endValue));
    }

    IEnumerator GOGO(float endValue)
    {

        int index = 0;
        for (int i = 0; i < _listTr.Count; i++)
        {

            float startValue = _listTr[i].localPosition.y;
            // endValue is a whole number of spans, so once the curve reaches 1 each row ends 280
            // past its start after wrapping; for example, start 100 with a span of 600 gives
            // (100+4200+280)%600 = 380.
            StartCoroutine(Draw2(startValue,
                endValue + startValue + 280,
                _listTr[i].GetComponent<RectTransform>(),
                () => { index++; }
                ));
        }
        // Moves on once the counter reaches the row count minus one; with a single row it does not
        // wait at all.
        while (index < _listTr.Count - 1)
        {
            yield return null;
        }
        var re = new Data_Reward();
        re._sprite = _data._sprite;
        re._rewardType = ERewardType.Hero;
        re._rewardCompensation = _data._rewardCompensation;
        re._value = _data._value;
        re._boxType = EItemQuality.Gold;
        // Runs when BoxReward invokes it. This is the only place where _isGo is cleared and the
        // music is turned back on.
        re.action = () =>
        {
            var r = new SRewardData(_data._rewardType, _data._value);
            // A positive compensation replaces the reward with that amount of gold.
            if (_data._rewardCompensation > 0)
            {
                r._rewardType = ERewardType.Gold;
                r._rewardValue = _data._rewardCompensation;
            }


            Singleton<GL_HeroSlots>._instance.SlotsSettlement(r);

            _showImg.gameObject.SetActive(true);
            _group.gameObject.SetActive(false);
            _isGo = false;
            RefreshMoney();
            Singleton<GL_CoreData>._instance._curGameData.SetPlayBGM(true);

        };
        OpenUIForm("BoxReward", re);

        yield return null;
    }
    //添加一个回调
    IEnumerator Draw2(float startValue,float finallyValue,RectTransform rect,Action action  = null)
    {

        float timer = 0;
        float endTime = 4;
        float curValue = 0;

        // The curve is sampled at elapsed seconds from 0 to 4, and Mathf.Lerp clamps progress to
        // the range 0..1.
        while (timer <= endTime)
        {
            float progress = _CurveTimesV.Evaluate(timer);
            curValue = Mathf.Lerp(startValue, finallyValue, progress);
            // Wraps y into the band; for example, 1450 with a span of 600 becomes 250.
            rect.anchoredPosition = new Vector2(0, curValue % _dis);
            timer += Time.deltaTime;
            
            yield return null;
        }

        if (action != null)
            action();

        yield return null;
    }
    public override void onUpdate()
    {
        
    }

    private Sprite RandomAvator()
    {
        // Returns null when no sprites were loaded. The integer upper bound is exclusive, so every
        // index is valid.
        if (_avatorArr != null && _avatorArr.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, _avatorArr.Length);
            return _avatorArr[index];
        }


        return null;
    }

    private void Resettting(Transform target,bool isTarget = false)
    {
        if (isTarget)
        {
            target.GetComponent<Image>().sprite = null;
            Debug.Log("重置目标！！");
        }
        else
            target.GetComponent<Image>().sprite = RandomAvator();

    }



    private void InitGroup()
    {
        for (int i = 0; i < _group.transform.childCount; i++)
        {
            _listTr.Add(_group.transform.GetChild(i));
        }

        for (int i = 0; i < _listTr.Count; i++)
        {
            _listY.Add(_listTr[i].GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    private void RefreshGroup()
    {
        int avatorIndex = 0;
        for (int i = 0; i < _listTr.Count; i++)
        {
            _listTr[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, _listY[i]);
            var img = _listTr[i].GetComponent<Image>();
            if (i < _avatorArr.Length)
            {
                if (i == 0)
                {
                    img.sprite = _data._sprite;
                }
                else
                {
                    // Skips the avatar that matches the sprite of the image named 1; for example,
                    // avatars A, B, C with B on that image give rows 1 and 2 the sprites A and C.
                    if (_avatorArr[avatorIndex] == _targetImg.sprite)
                        avatorIndex++;
                    img.sprite = _avatorArr[avatorIndex];
                    avatorIndex++;

                }

            }
        }


    }

    private void RefreshMoney()
    {
        int needCoin = Singleton<GL_HeroSlots>._instance.SlotsCost;
        int curCoin = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;
        
        _btnText.text = needCoin.ToString();
        // The draw button works only when the current money covers the slots cost.
        _btnGo.interactable = curCoin >= needCoin;
    }

    #region  刷新接口

    public override void Refresh()
    {
        RefreshMoney();

        _showImg.gameObject.SetActive(true);
        _group.gameObject.SetActive(false);
    }

    public override void RefreshLanguage()
    {

    }

    #endregion



    #region

    Image _showImg;


    Image _targetImg;
    Button _btnGo;
    Text _btnText;

    bool _isGo = false;

    string _avatorPath = "Image/Head/1";

    #endregion

}
