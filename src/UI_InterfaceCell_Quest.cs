/*
 * Fills one row of the quest list from a GL_Task: description, progress, reward and claim state.
 * Its claim button hands the task to GL_TaskSystem, refreshes the parent list, and opens the
 * QuestReward window.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

/// <summary>
/// 任务界面的一条任务
/// </summary>
public class UI_InterfaceCell_Quest : MonoBehaviour
{
    private GL_Task _task;
    private UI_Interface_Quest _root;

    public void Init(GL_Task task, UI_Interface_Quest root)
    {
        _task = task;
        _root = root;

        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_desc").text = LanguageMgr.GetInstance().ShowText(task._taskDescription);
        // Shows the progress as "actual/target", for example "3/5".
        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_progress").text = task.TaskRecordNumber_Actually + "/" + task._taskRecordNumber_Target;
        UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_reward").overrideSprite = task._taskRewardData._rewardSprite;
        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_reward").text = task._taskRewardData._rewardValue.ToString();

        //完成了可以领取，领取过显示已完成
        Button btn_claim = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_claim");
        // The claim button is hidden once the task is Finished, and it is clickable only when the
        // task is Completed.
        btn_claim.gameObject.SetActive(task.TaskState != ETaskState.Finished);
        btn_claim.interactable = task.TaskState == ETaskState.Completed;
        btn_claim.onClick.AddListener(Btn_Claim);
        UnityHelper.FindTheChildNode(gameObject, "obj_finished").gameObject.SetActive(task.TaskState == ETaskState.Finished);
    }

    private void Btn_Claim()
    {
        // The sprite is read before the task is handed to UI_TaskCompleted, and it is then passed
        // to QuestReward as InitData.
        Sprite reward = _task._taskRewardData._rewardSprite;
        Singleton<GL_TaskSystem>._instance.UI_TaskCompleted(_task);
        // The parent list is refreshed right after the claim so the rows show the new task state.
        _root.Refresh();
        UIManager.GetInstance().ShowUIForms("QuestReward", reward);
    }
}
