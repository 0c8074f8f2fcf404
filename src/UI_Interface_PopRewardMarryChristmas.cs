/*
 * Popup whose only behaviour is closing itself when the claim button is pressed. Claiming grants
 * nothing here, and all the refresh hooks are empty.
 */
using UnityEngine;
using SUIFW;
using UnityEngine.UI;





public class UI_Interface_PopRewardMarryChristmas : BaseUIForm
{
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        this.RigisterButtonObjectEvent("btn_claim", (go) =>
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
}
