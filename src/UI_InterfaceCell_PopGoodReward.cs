/*
 * A popup form that shows one reward image. Init makes it an impenetrable pop-up closed by the
 * back button, and InitData picks the sprite from _spList by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

public class UI_InterfaceCell_PopGoodReward : BaseUIForm
{
    public List<Sprite> _spList = new List<Sprite>();

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_back", go => { CloseUIForm(); });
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

    public override void InitData(object data)
    {
        // The data must be a boxed int within _spList's range; any other type throws on the cast,
        // and an out-of-range index throws on the lookup.
        int index = (int)data;

        Image reward = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "reward");
        reward.sprite = _spList[index];
    }

}
