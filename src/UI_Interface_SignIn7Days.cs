/*
 * Shows a seven-day sign-in popup whose cells are cloned from a template child and filled from the
 * sign-in system's reward list and per-day states. Refresh rebuilds all seven cells and scrolls
 * the list toward the day to sign next. Cell setup and scrolling are deferred through
 * GameInvoke.UIInvoke rather than run at once. While the "DoubleSign" ad is unavailable, onUpdate
 * polls for it every two seconds; once it becomes available, each cell is told to refresh its ad
 * state, so double-reward buttons can change without a full rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

public class UI_Interface_SignIn7Days : BaseUIForm
{
    /// <summary>
    /// Parent under which the day cells are instantiated; also the content rect moved when
    /// centering a cell.
    /// </summary>
    private GameObject _context;
    public List<UI_InterfaceCell_SignIn> _signInList;
    /// <summary>
    /// Cached availability of the "DoubleSign" ad; once true, onUpdate stops polling.
    /// </summary>
    [HideInInspector]
    public bool _isLoadAD;
    private float _timer;

    public UI_Interface_SignIn7Days()
    {

    }

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        // Tapping the backdrop refreshes the "Start" form, if it is open, before closing this
        // popup.
        RigisterButtonObjectEvent("root", (go) =>
        {
            BaseUIForm mainUI = UIManager.GetInstance().GetUI("Start");
            if (mainUI != null) { mainUI.Refresh(); };
            CloseUIForm();
        });
        _context = UnityHelper.FindTheChildNode(gameObject, "context").gameObject;
    }

    public override void onUpdate()
    {
        // Polls at most once every two seconds: the timer resets at each check, so a check happens
        // after about 2.0–2.02 s at 60 fps.
        if (!_isLoadAD)
        {
            _timer += Time.deltaTime;
            if (_timer > 2f)
            {
                _timer = 0;
                _isLoadAD = GL_AD_Logic._instance.IsAvailableAD("DoubleSign");
                if (_isLoadAD)
                {
                    RefreshADLoading();
                }
            }

        }
    }

    public override void Refresh()
    {
        if (_context == null) { _context = UnityHelper.FindTheChildNode(gameObject, "context").gameObject; }
        // Destroys the previous cells so a repeated Refresh does not stack a second set of seven.
        UnityHelper.removeChildren(_context);
        _signInList.Clear();
        //1、确定初始化的奖品数据；2、确定签到按钮的状态；
        _isLoadAD = GL_AD_Logic._instance.IsAvailableAD("DoubleSign");
        int yetSign = GL_SignInSystem._instance._signInData._yetSignInNumber;
        int willSign = GL_SignInSystem._instance._signInData._willSignInNumber;
        List<SSignInRewardData> allReward = GL_SignInSystem._instance._signInRewardList;
        _signInList = new List<UI_InterfaceCell_SignIn>();
        // Days run from 1 to 7, while the reward and state arrays are zero-based, hence day - 1.
        for (int day = 1; day <= 7; day++)
        {
            UI_InterfaceCell_SignIn cell = CreateSignInCell(allReward[day - 1], GL_SignInSystem._instance._signInData._signInState[day - 1], day, _isLoadAD);
            // The centered cell is the next day to sign: if it is already within the signed range
            // it is centered only when it equals willSign, otherwise every day up to willSign is.
            // For example, with yetSign 3 and willSign 4, only day 4 is centered.
            if (day <= yetSign)
            {
                if (day == willSign)
                {
                    var group = UnityHelper.GetTheChildNodeComponetScripts<ScrollRect>(gameObject, "group");
                    SetSelectCellCenter(group, _context.GetComponent<RectTransform>(), cell.GetComponent<RectTransform>());
                }
            }
            else if (day <= willSign)
            {
                var group = UnityHelper.GetTheChildNodeComponetScripts<ScrollRect>(gameObject, "group");
                SetSelectCellCenter(group, _context.GetComponent<RectTransform>(), cell.GetComponent<RectTransform>());
            }
        }

        Text t_signIn = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_5");
        t_signIn.text = "ALREADY SIGN IN " + yetSign + " DAYS";
    }

    public override void RefreshLanguage()
    {

    }

    /// <summary>
    /// 在滚动区域中创建一个签到数据的cell单元
    /// </summary>
    /// <param name="reward">奖励数据</param>
    /// <param name="btnState">按钮的状态</param>
    /// <returns></returns>
    private UI_InterfaceCell_SignIn CreateSignInCell(SSignInRewardData reward, ESignInState btnState, int day, bool isAD)
    {
        Transform cell = UnityHelper.FindTheChildNode(gameObject, "cell_signIn");
        if (cell != null)
        {
            GameObject go = Instantiate(cell.gameObject);
            if (go != null)
            {
                go.transform.parent = _context.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.rotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                UI_InterfaceCell_SignIn sc = go.GetComponent<UI_InterfaceCell_SignIn>();
                if (sc != null)
                {
                    // Without a loaded ad a double reward cannot be offered, so the cell is shown
                    // as an ordinary signed-in day.
                    if (btnState == ESignInState.CanDouble && !isAD)
                    {
                        btnState = ESignInState.AlreadySignIn;
                    }
                    //安排cell做出修改一定要延迟到下一帧，否则容易出错
                    GameInvoke.UIInvoke(UIManager.GetInstance(), () =>
                    {
                        sc.Init(reward, btnState, day, this, isAD);
                    });
                    // Added at once, even though Init runs later, so RefreshADLoading can reach
                    // every cell.
                    _signInList.Add(sc);
                    return sc;
                }
            }
        }
        // Returned when the template or its cell component cannot be found.
        return null;
    }

    //选中目标初始化后，滚动区域中的滑条位置定位到目标区域
    private void SetSelectCellCenter(ScrollRect group, RectTransform context, RectTransform selectTR)
    {
        if (selectTR != null)
        {
            //安排cell做出修改一定要延迟到下一帧，否则容易出错
            GameInvoke.UIInvoke(UIManager.GetInstance(), () =>

            {
                // Clamped while the position is set, then back to Elastic, so the jump is not
                // pulled back by elastic bounce.
                group.movementType = ScrollRect.MovementType.Clamped;
                // Fixed offset that leaves the selected cell 130 units below the top of the view;
                // with a cell at anchored y -400 the content moves to y 270.
                int moveSpean = 130;
                float selectY = selectTR.anchoredPosition.y;

                context.anchoredPosition = new Vector2(context.anchoredPosition.x, (-1 * selectY - moveSpean));
                group.movementType = ScrollRect.MovementType.Elastic;
            });
        }
    }

    /// <summary>
    /// 刷新各签到单元的广告加载状态
    /// </summary>
    public void RefreshADLoading()
    {
        // Forwards to each cell, which decides for itself how to show the newly loaded ad.
        for (int i = 0; i < _signInList.Count; i++)
        {
            _signInList[i].RefreshADLoading();
        }
    }
}
