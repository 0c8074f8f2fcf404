/*
 * Rating prompt popup: the back button closes it, and the support button asks GL_AD_Logic to open
 * the evaluation while leaving the popup open.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

public class UI_Interface_ScoreMark : BaseUIForm
{
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_back", (go) =>
        {
            CloseUIForm();
        });
        RigisterButtonObjectEvent("btn_support", (go) =>
        {
            Singleton<GL_AD_Logic>._instance.Open_Evaluate();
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
