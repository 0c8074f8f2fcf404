/*
 * Gives non-UI code a singleton entry point to UIManager for showing windows and getting the
 * manager.
 */
using SUIFW;

/// <summary>
/// UI外交官：非UI代码打开窗体的入口
/// </summary>
public class UI_Diplomats : Singleton<UI_Diplomats>
{
    public void ShowUI(string uiFormName, object data = null)
    {
        UIManager.GetInstance().ShowUIForms(uiFormName, data);
    }

    public UIManager GetUIManager()
    {
        return UIManager.GetInstance();
    }
}
