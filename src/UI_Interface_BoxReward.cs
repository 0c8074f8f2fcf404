/*
 * Pop-up that shows one Data_Reward. InitData must store the reward before Refresh draws its
 * sprite and compensation line. The back button closes the form and then runs the reward's action.
 */
using UnityEngine.UI;
using SUIFW;

/// <summary>
/// 开宝箱/抽奖得到的奖励，关闭时执行奖励的回调
/// </summary>
public class UI_Interface_BoxReward : BaseUIForm
{
    private Data_Reward _data;

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_back", (go) =>
        {
            Btn_Back();
        });
    }

    public override void onUpdate()
    {

    }

    public override void Refresh()
    {
        UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "reward").overrideSprite = _data._sprite;

        //已经拥有的物品换成金币
        Text t_compensation = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_compensation");
        // The compensation line shows only for a positive amount, so 50 shows "+50"; zero hides
        // it, though its text is still set.
        t_compensation.gameObject.SetActive(_data._rewardCompensation > 0);
        t_compensation.text = "+" + _data._rewardCompensation;
    }

    public override void RefreshLanguage()
    {
    }

    public override void InitData(object data)
    {
        // Any object that is not a Data_Reward leaves _data null.
        _data = data as Data_Reward;
    }

    private void Btn_Back()
    {
        // Closing first means the action runs after this form has already been closed.
        CloseUIForm();
        _data.action();
    }
}
