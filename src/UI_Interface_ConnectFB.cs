/*
 * Sets itself up as a normal, impenetrable pop-up and binds two buttons found by object name:
 * btn_back only closes the form, while btn_connect closes it and then passes a Data_FBReward,
 * filled from the inspector-set box quality and sprite, to ConnectFB on the Dz_FB_View singleton.
 */
using UnityEngine;
using SUIFW;

/// <summary>
/// 连接Facebook（首次登录有奖励）
/// </summary>
public class UI_Interface_ConnectFB : BaseUIForm
{
    public EItemQuality _rewardBoxType = EItemQuality.Gold;     //首次登录奖励的宝箱
    public Sprite _rewardSprite;                                //首次登录奖励的图片

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_connect", (go) =>
        {
            Btn_Connect();
        });
        RigisterButtonObjectEvent("btn_back", (go) =>
        {
            CloseUIForm();
        });
    }

    public override void onUpdate()
    {

    }

    public override void Refresh()
    {
    }

    public override void RefreshLanguage()
    {
    }

    private void Btn_Connect()
    {
        // Closing comes first, so the form is already closed even if building the reward or
        // ConnectFB throws.
        CloseUIForm();
        Data_FBReward reward = new Data_FBReward();
        reward._boxType = _rewardBoxType;
        reward._sprite = _rewardSprite;
        Mono_Singleton<Dz_FB_View>._instance.ConnectFB(reward);
    }
}
