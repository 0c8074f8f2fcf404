/*
 * Popup with a back button and two buy buttons. Init sets the show mode, popup type and lucency
 * type, then links each button to a private handler. Back closes the form, while both buy handlers
 * only write a log line and change no state. Refresh, onUpdate and RefreshLanguage are empty.
 */
using UnityEngine;
using UnityEngine.UI;

using SUIFW;
public class UI_Interface_PopBuy : BaseUIForm
{

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_back", (go) => 
        {
            Btn_Back();
        });

        RigisterButtonObjectEvent("btn_buy1", (go) =>
        {
            Btn_Buy1();
        });

        RigisterButtonObjectEvent("btn_buy2", (go) =>
        {
            Btn_Buy2();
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

    private void Btn_Buy1()
    {
        Debug.Log("buy1!!!!!!!");
    }
    private void Btn_Buy2()
    {
        Debug.Log("buy2@!!!!!!");
    }
    private void Btn_Back()
    {
        CloseUIForm();
    }
}
