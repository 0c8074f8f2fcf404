/*
 * Shows a quest window with two tabs, daily tasks and normal tasks. It fills a container with one
 * cloned cell per task from GL_TaskSystem. The Type property records the active tab and toggles
 * four tab buttons, so each tab has a selected and an unselected look. Init must fetch the buttons
 * before Type is first set, because the setter touches them. Switching tabs or calling Refresh
 * clears the container and rebuilds every cell, passing each task and this form to it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SUIFW;

public class UI_Interface_Quest : BaseUIForm
{
    Button btn_mission_1;
    Button btn_mission_2;
    Button btn_achievement_1;
    Button btn_achievement_2;

    GameObject _context;
    GameObject _cell;

    ETaskLogicType _type;
    /// <summary>
    /// Setting DailyTask shows btn_mission_1 and btn_achievement_2, and setting Normal shows
    /// btn_mission_2 and btn_achievement_1; any other value hides all four.
    /// </summary>
    ETaskLogicType Type
    {
        get { return _type; }
        set
        {
            _type = value;
            btn_mission_1.gameObject.SetActive(_type == ETaskLogicType.DailyTask);
            btn_mission_2.gameObject.SetActive(_type == ETaskLogicType.Normal);
            btn_achievement_1.gameObject.SetActive(_type == ETaskLogicType.Normal);
            btn_achievement_2.gameObject.SetActive(_type == ETaskLogicType.DailyTask);
        }
    }

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        //初始化组件
        btn_mission_1 = UnityHelper.GetTheChildNodeComponetScripts<Button>(this.gameObject, "btn_mission_1");
        btn_mission_2 = UnityHelper.GetTheChildNodeComponetScripts<Button>(this.gameObject, "btn_mission_2");
        btn_achievement_1 = UnityHelper.GetTheChildNodeComponetScripts<Button>(this.gameObject, "btn_achievement_1");
        btn_achievement_2 = UnityHelper.GetTheChildNodeComponetScripts<Button>(this.gameObject, "btn_achievement_2");

        // Must stay after the four button lookups, or the setter would dereference null buttons.
        Type = ETaskLogicType.DailyTask;
        _context = UnityHelper.FindTheChildNode(this.gameObject, "context").gameObject;
        _cell = UnityHelper.FindTheChildNode(this.gameObject, "cell_task").gameObject;

        // btn_mission_1 is shown only while the daily tab is already selected, so its handler does
        // nothing.
        RigisterButtonObjectEvent("btn_mission_1", (go) =>
        {
        });
        RigisterButtonObjectEvent("btn_mission_2", (go) =>
        {
            // Rebuilds the list first, then switches the tab buttons; Refresh later reads Type to
            // pick the same list again.
            RefreshDailyQuest();
            Type = ETaskLogicType.DailyTask;
        });
        RigisterButtonObjectEvent("btn_achievement_1", (go) =>
        {
        });
        RigisterButtonObjectEvent("btn_achievement_2", (go) =>
        {
            RefreshAchievement();
            Type = ETaskLogicType.Normal;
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
        switch (Type)
        {
            case ETaskLogicType.DailyTask:
                RefreshDailyQuest();
                break;
            case ETaskLogicType.Normal:
                RefreshAchievement();
                break;
            default:
                break;
        }
    }
    public override void RefreshLanguage()
    {
    }

    void RefreshDailyQuest()
    {
        //清理物体
        UnityHelper.removeChildren(_context);

        // An empty list leaves the container empty, because the old cells were removed above.
        List<GL_Task> taskList = Singleton<GL_TaskSystem>._instance._dailyTaskList;
        for (int i = 0; i < taskList.Count; i++)
        {
            InitCell(taskList[i]);
        }
    }
    void RefreshAchievement()
    {
        //清理物体
        UnityHelper.removeChildren(_context);

        List<GL_Task> taskList = Singleton<GL_TaskSystem>._instance._normalTaskList;
        for (int i = 0; i < taskList.Count; i++)
        {
            InitCell(taskList[i]);
        }
    }

    void InitCell(GL_Task data)
    {
        // _cell is a template child of this form, and each task gets a clone of it.
        GameObject prefab = _cell;
        if (prefab != null)
        {
            GameObject go = Instantiate(prefab.gameObject);
            if (go != null)
            {
                // Setting parent keeps the world transform, so the local position and scale are
                // reset afterwards to place the clone at the container's origin at unit size.
                go.transform.parent = _context.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.rotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                UI_InterfaceCell_Quest cell = go.GetComponent<UI_InterfaceCell_Quest>();
                if (cell != null)
                {
                    cell.Init(data, this);
                }
            }
        }
    }
}
