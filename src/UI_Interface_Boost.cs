/*
 * Pop-up that starts the boost. Pressing btn_boost records the current Unix time as the boost
 * start, saves it and closes the form. It then turns on the PropsUpgrade form's countdown if that
 * form is returned; btn_back just closes.
 */
using SUIFW;

/// <summary>
/// 增幅：15分钟内所有道具提升一级
/// </summary>
public class UI_Interface_Boost : BaseUIForm
{
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_boost", (go) =>
        {
            Btn_Boost();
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

    private void Btn_Boost()
    {
        //开始计时，GL_CoreData.DoUpdate 计算剩余时间
        GL_CoreData._instance._archivedData_Character._boostTime = Singleton<GL_Time>._instance.CalculateSeconds();
        GL_CoreData._instance._boostRemainSecond = 0;
        GL_CoreData._instance.SaveData_Character();
        CloseUIForm();

        //道具升级界面开始显示倒计时
        UI_Interface_PropsUpgrade ui = UIManager.GetInstance().GetUI("PropsUpgrade") as UI_Interface_PropsUpgrade;
        // A null result, meaning no form or one that is not a UI_Interface_PropsUpgrade, skips
        // setting the flag.
        if (ui != null)
        {
            ui.isUpdate = true;
        }
    }
}
