/*
 * Pop-up for choosing tap or swipe control. Refresh marks the current GL_CoreData input type, and
 * each button stores the chosen type through SetInputType and closes.
 */
using SUIFW;

/// <summary>
/// 选择操作方式：点击或滑动
/// </summary>
public class UI_Interface_ControlMode : BaseUIForm
{
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_click", (go) =>
        {
            Btn_InputType(EInputType.Click);
        });
        RigisterButtonObjectEvent("btn_slide", (go) =>
        {
            Btn_InputType(EInputType.Slide);
        });
    }

    public override void onUpdate()
    {

    }

    public override void Refresh()
    {
        //当前的操作方式
        bool isClick = GL_CoreData._instance._inputType == EInputType.Click;
        UnityHelper.FindTheChildNode(gameObject, "select_click").gameObject.SetActive(isClick);
        UnityHelper.FindTheChildNode(gameObject, "select_slide").gameObject.SetActive(!isClick);
    }

    public override void RefreshLanguage()
    {
    }

    private void Btn_InputType(EInputType type)
    {
        // The form closes right after saving, so its markers only change at the next Refresh.
        GL_CoreData._instance.SetInputType(type);
        CloseUIForm();
    }
}
