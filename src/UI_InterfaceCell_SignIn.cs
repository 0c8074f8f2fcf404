/*
 * Shows one day of the 7-day sign-in with its reward, and a sign-in or double-reward button.
 * RefreshState picks which node to show. A CanDouble day is shown as already signed in until an ad
 * is available. Refresh rereads the day's state from GL_SignInSystem, and RefreshADLoading turns
 * on the double option once an ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

/// <summary>
/// 7日签到的一天
/// </summary>
public class UI_InterfaceCell_SignIn : MonoBehaviour
{
    /// <summary>
    /// Starts at 1. The sign-in state array is indexed with _day - 1.
    /// </summary>
    private int _day;
    private bool _isAD;
    private UI_Interface_SignIn7Days _root;

    public void Init(SSignInRewardData reward, ESignInState state, int day, UI_Interface_SignIn7Days root, bool isAD)
    {
        _day = day;
        _isAD = isAD;
        _root = root;

        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_day").text = "DAY " + day;
        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_gold").text = reward._moneyNum.ToString();
        UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_reward").overrideSprite = reward._rewardData._rewardSprite;
        UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_signIn").onClick.AddListener(Btn_SignIn);
        UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_double").onClick.AddListener(Btn_Double);
        RefreshState(state);
    }

    /// <summary>
    /// 重新读取这一天的签到状态
    /// </summary>
    public void Refresh()
    {
        // For example, day 3 reads _signInState[2].
        RefreshState(GL_SignInSystem._instance._signInData._signInState[_day - 1]);
    }

    /// <summary>
    /// 广告加载好了，可以双倍领取
    /// </summary>
    public void RefreshADLoading()
    {
        // The ad flag is stored even before Init, so Init's first RefreshState already sees it.
        _isAD = true;
        //Init 在下一帧才执行
        if (_day > 0)
        {
            Refresh();
        }
    }

    private void RefreshState(ESignInState state)
    {
        //没有广告时不能双倍领取
        if (state == ESignInState.CanDouble && !_isAD)
        {
            state = ESignInState.AlreadySignIn;
        }
        // Each handled state shows exactly one of the three nodes.
        UnityHelper.FindTheChildNode(gameObject, "btn_signIn").gameObject.SetActive(state == ESignInState.CanSignIn);
        UnityHelper.FindTheChildNode(gameObject, "btn_double").gameObject.SetActive(state == ESignInState.CanDouble);
        UnityHelper.FindTheChildNode(gameObject, "obj_already").gameObject.SetActive(state == ESignInState.AlreadySignIn);
    }

    private void Btn_SignIn()
    {
        // UI_SignIn takes no day, and the whole parent list is refreshed afterward.
        GL_SignInSystem._instance.UI_SignIn();
        _root.Refresh();
    }

    private void Btn_Double()
    {
        // Passes the zero-based index for this day. This handler does not refresh the list itself.
        GL_SignInSystem._instance.UI_ADSignIn(_day - 1);
    }
}
