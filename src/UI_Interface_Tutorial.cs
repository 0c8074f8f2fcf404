/*
 * Shows one tutorial step at a time: Refresh turns on the child of "root" whose index equals the
 * saved tutorial count, and closes the form when the count has passed the last child. Close and
 * SwitchHint both advance and save the count. Close also starts gold mode when the count reaches
 * 2, and at 3 moves to the next step instead of closing.
 */
using UnityEngine;
using SUIFW;

public class UI_Interface_Tutorial : BaseUIForm
{
    public override void Init()
    {
        // Fixed form type with an impenetrable backdrop, so the step covers the screen below it.
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }

    public override void onUpdate()
    {
        
    }

    public override void Refresh()
    {
        int tutorialCount = GL_CoreData._instance._archivedData_Character._tutorialCount;
        Transform root = UnityHelper.FindTheChildNode(gameObject, "root");
        for (int i = 0; i < root.childCount; i++)
        {
            // With a count of 1, only the second child is active.
            root.GetChild(i).gameObject.SetActive(i == tutorialCount);
        }

        //超出引导直接关闭
        if (tutorialCount >= root.childCount)
        {
            CloseUIForm();
        }
    }

    public override void RefreshLanguage()
    {
        
    }

    public override void InitData(object data)
    {
        
    }

    /// <summary>
    /// 关闭点击的小手提示
    /// </summary>
    public void Close()
    {
        GL_CoreData._instance._archivedData_Character._tutorialCount++;
        GL_CoreData._instance.SaveData_Character();
        // The step that brings the count to 2 starts gold mode.
        if (GL_CoreData._instance._archivedData_Character._tutorialCount == 2)
        {
            Debug.Log("手动金币模式！");
            GL_Game._instance.OpenGoldMode();
        }
        //开局提示开局操作，不用关面板
        if (GL_CoreData._instance._archivedData_Character._tutorialCount == 3)
        {
            Refresh();
        }
        else
        {
            CloseUIForm();
        }
    }

    /// <summary>
    /// 切换提示
    /// </summary>
    public void SwitchHint()
    {
        // Advances straight to the next hint; Refresh closes the form if no step is left.
        GL_CoreData._instance._archivedData_Character._tutorialCount++;
        GL_CoreData._instance.SaveData_Character();
        Refresh();
    }
}
