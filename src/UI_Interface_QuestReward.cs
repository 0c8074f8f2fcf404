/*
 * Popup that shows a reward sprite passed in through InitData and closes on its back button.
 */
using UnityEngine;
using SUIFW;
using UnityEngine.UI;

public class UI_Interface_QuestReward : BaseUIForm
{
    Image img_reward;
    Button btn_back;

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        //初始化组件
        img_reward = UnityHelper.GetTheChildNodeComponetScripts<Image>(this.gameObject, "reward");
        btn_back = UnityHelper.GetTheChildNodeComponetScripts<Button>(this.gameObject, "btn_back");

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
        // overrideSprite takes precedence over the Image's own sprite, so the prefab's default
        // stays underneath.
        img_reward.overrideSprite = _saveSp;
    }
    public override void RefreshLanguage()
    {
    }


    Sprite _saveSp;
    public override void InitData(object data)
    {
        base.InitData(data);
        // The as cast yields null for data that is not a Sprite, and Refresh then assigns that
        // null.
        _saveSp = data as Sprite;
    }
}
