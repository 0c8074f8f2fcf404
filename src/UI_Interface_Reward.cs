/*
 * Coin reward popup: InitData stores an integer amount as text, Refresh writes it to t_money, and
 * the collect button logs and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

public class UI_Interface_Reward : BaseUIForm
{
    string _reward;

    public override void Init()
    {
        //当前UI窗体的属性
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_collect", (go) =>
        {
            Btn_Reward();
        });
    }

    public override void InitData(object data)
    {
        //基础类型，冒拆装
        int i = (int)data;
        _reward = i.ToString();
    }


    public override void onUpdate()
    {

    }


    public override void Refresh()
    {
        // The Text is looked up on every Refresh rather than cached in Init.
        Text coin = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_money");
        coin.text = _reward;
    }

    public override void RefreshLanguage()
    {
    }

    void Btn_Reward()
    {
        Debug.Log("reward!");
        CloseUIForm();
    }
}
