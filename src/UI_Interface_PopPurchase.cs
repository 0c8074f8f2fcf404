/*
 * Purchase popup: close shuts it, and buy passes the product id no_ads to the IAP logic without
 * closing the popup or waiting for a result.
 */
using UnityEngine;
using UnityEngine.UI;

using SUIFW;
public class UI_Interface_PopPurchase : BaseUIForm
{
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        this.RigisterButtonObjectEvent("btn_close", (go) => 
        {
            CloseUIForm();
        });

        this.RigisterButtonObjectEvent("btn_buy", (go) =>
        {
            Singleton<GL_IAP_Logic>._instance.BuyProduct("no_ads");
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
