/*
 * Keeps the player's daily and normal tasks in memory and in step with the archived task data.
 * Init restores daily tasks from the archive or rolls three new ones, then turns each task line
 * from the table into an ID queue, trims each queue past its archived task and spawns a first task
 * for any line without one. Game events and end-of-round data go to matching tasks. Claiming a
 * completed task pays its reward and either replaces it in the same slot with the next task of its
 * line or moves it to the end. Each normal task's _taskIndex must match its position in both
 * _normalTaskList and the archived list, since replacement writes by that index.
 */
using System.Collections.Generic;
using DataModule;
using UnityEngine;

/// <summary>
/// Archive entry for one task; UI_TaskCompleted removes it from the archived list by reference, so
/// a task's _taskSimpleData must be this same object.
/// </summary>
[System.Serializable]
public class STaskSimpleData
{
    public int _id;
    public int _value; //没有此字段先做备用
    public ETaskState _taskState;
}

public class GL_TaskSystem : Singleton<GL_TaskSystem>
{
    public int _isShowTaskTips;                                     //任务提示红点
    public List<GL_Task> _dailyTaskList = new List<GL_Task>();      //每日任务列表（缓存运行中的任务）
    public List<GL_Task> _normalTaskList = new List<GL_Task>();     //普通任务列表（缓存运行中的任务）
    /// <summary>
    /// Next free slot while Init builds normal tasks; advanced for each restored task that is
    /// created and for each new line.
    /// </summary>
    public int _taskIndex;                                          //任务栏位置（用来UI排序，程序数据以及在游戏结算都只看这个index）
    /// <summary>
    /// Per task line key, the IDs not yet handed out; the head is the next task to create, and
    /// entries are removed as tasks are consumed.
    /// </summary>
    private Dictionary<int, List<int>> _taskLineDic = new Dictionary<int, List<int>>();     // 初始化的时候每条任务线的里面的所有任务进行储存
    /// <summary>
    /// Keys of lines with no archived task yet; filled by ParseTaskLine, pruned by
    /// CalculateNextTask and cleared at the end of Init.
    /// </summary>
    private List<int> _taskLineIndex = new List<int>();                                     // 初始化的时候

    #region 初始化

    //据序列化数据初始化等级任务数据
    public void Init(ArchivedData_Task archivedData)
    {
        // A null archive leaves both lists empty and skips saving.
        if (archivedData == null)
        {
            return;
        }

        if (archivedData._dailyTaskList.Count == 0)
        {
            // An empty archived daily list means no roll is stored, so three new tasks are rolled
            // and saved.
            RefreshDailyTask();
        }
        else
        {
            foreach (var taskInfo in archivedData._dailyTaskList)
            {
                TableDailyTaskData tableInfo = GameDataTable.GetTableDailyTaskData(taskInfo._id);
                GL_Task task = CrearteTask((ETaskType) tableInfo.TaskType);
                if (task != null)
                {
                    task.InitDaily(tableInfo, taskInfo);
                    _dailyTaskList.Add(task);
                }
                else
                {
                    Debug.LogError("~~~每日任务ID未找到: " + taskInfo._id);
                }
            }
        }

        // Must run before the archived normal tasks are restored, since CalculateNextTask searches
        // the queues built here.
        ParseTaskLine();
        //进入生成普通任务
        foreach (var taskInfo in archivedData._normalTaskList)
        {
            TableNormalTaskData tableInfo = GameDataTable.GetTableNormalTaskData(taskInfo._id);
            GL_Task task = CrearteTask((ETaskType) tableInfo.TaskType);
            if (task != null)
            {
                int keyID = -1;
                int nextID = -1;
                // Example: line "101,102,103" with archived task 102 gives that line's key, trims
                // its queue to [103] and sets nextID to 103; a task in no line keeps both at -1.
                CalculateNextTask(taskInfo._id, ref keyID, ref nextID); //为了解析出下一个任务
                task.InitNormal(tableInfo, taskInfo, keyID, nextID);
                task._taskIndex = _taskIndex;
                _taskIndex++;
                _normalTaskList.Add(task);
            }
            else
            {
                Debug.LogError("~~~普通任务ID未找到: " + taskInfo._id);
            }
        }

        //每条任务线生成新的任务
        foreach (var key in _taskLineIndex)
        {
            // Only lines untouched by the archive remain here, so each starts at its first task
            // and is appended after the restored ones.
            CreateNewNormalTask(key, true, _taskIndex);
            _taskIndex++;
        }

        _taskLineIndex.Clear();
        // Saves once at the end, capturing tasks from new lines appended to the archive.
        Singleton<GL_CoreData>._instance.SaveData_Task();
    }

    //一天的时间过去了
    public void TheDayPassed()
    {
        //刷新每日任务
        RefreshDailyTask();
        //所有普通任务进度清0
        foreach (var t in _normalTaskList)
        {
            // Daily tasks are re-rolled, while normal tasks keep their slot and only have
            // RefreshOneDayTask called.
            t.RefreshOneDayTask();
        }
    }

    //刷新每日任务
    private void RefreshDailyTask()
    {
        Singleton<GL_CoreData>._instance._archivedData_Task._dailyTaskList.Clear();
        _dailyTaskList.Clear();

        //重新生成3个
        int taskCount = DataModuleManager._instance.TableDailyTaskData_Dictionary.Count;
        // Treats daily task IDs as 1..count; with 5 table entries the pool is [1,2,3,4,5].
        List<int> list = new List<int>(); //为了获取不重复的随机数
        for (int i = 1; i <= taskCount; i++)
        {
            list.Add(i);
        }

        // Each pick leaves the pool at the end of its iteration, so the three IDs are distinct:
        // drawing 4 leaves [1,2,3,5]. Random.Range with ints excludes the upper bound, so every
        // index is reachable.
        for (int i = 0; i < 3; i++)
        {
            int taskId = list[UnityEngine.Random.Range(0, list.Count)];
            STaskSimpleData taskArchivedData = new STaskSimpleData();
            taskArchivedData._id = taskId;
            // The archive entry is added before the task is built, so it is kept even when task
            // creation logs an error.
            Singleton<GL_CoreData>._instance._archivedData_Task._dailyTaskList.Add(taskArchivedData);

            TableDailyTaskData tableInfo = GameDataTable.GetTableDailyTaskData(taskArchivedData._id);
            GL_Task task = CrearteTask((ETaskType) tableInfo.TaskType);
            if (task != null)
            {
                task.InitDaily(tableInfo, taskArchivedData);
                _dailyTaskList.Add(task);
            }
            else
            {
                Debug.LogError("~~~每日任务ID未找到: " + taskArchivedData._id);
            }

            list.Remove(taskId);
        }

        Singleton<GL_CoreData>._instance.SaveData_Task();
    }

    //根据数据创建任务
    public GL_Task CrearteTask(ETaskType type)
    {
        GL_Task task = null;
        // Types not listed fall back to the base GL_Task.
        switch (type)
        {
            case ETaskType.SkipStep:
                task = new GL_Task_SkipStep();
                break;
            case ETaskType.GainProps:
                task = new GL_Task_GainProps();
                break;
            case ETaskType.EludeBarrier:
                task = new GL_Task_EludeBarrier();
                break;
            case ETaskType.ExistingDecorate:
                task = new GL_Task_ExistingDecorate();
                break;
            case ETaskType.ExistingTrail:
                task = new GL_Task_ExistingTrail();
                break;
            case ETaskType.ExistingHero:
                task = new GL_Task_ExistingHero();
                break;
            default:
                task = new GL_Task();
                break;
        }

        return task;
    }

    //解析任务线
    //通过表格解析任务线并记录首任务
    private void ParseTaskLine()
    {
        Dictionary<int, TableTaskLineData> taskLineTable = DataModuleManager._instance.TableTaskLineData_Dictionary;
        foreach (var key in taskLineTable.Keys)
        {
            // Empty pieces, such as one after a trailing comma, are skipped, so "101,102," gives
            // [101,102]; any other non-number makes int.Parse throw.
            string[] temp = taskLineTable[key].TaskSequence.Split(',');
            List<int> li = new List<int>();
            foreach (var t in temp)
            {
                if (t != string.Empty)
                {
                    li.Add(int.Parse(t));
                }
            }

            _taskLineDic.Add(key, li);
            _taskLineIndex.Add(key); //同时记录首任务
        }
    }

    //找出下一个任务
    //通过现任务，找出下一个任务ID
    //记录任务被找到的那条线路的Key，方便下一个任务生成替代
    private void CalculateNextTask(int curID, ref int keyID, ref int nextID)
    {
        int index = -1;
        //找出下一个任务ID
        foreach (var key in _taskLineDic.Keys)
        {
            // The inner break stops at the first match within a line, but the outer loop
            // continues, so when the ID appears in several lines the last one searched wins.
            for (int i = 0; i < _taskLineDic[key].Count; i++)
            {
                if (_taskLineDic[key][i] == curID)
                {
                    keyID = key; //记录那条线路
                    index = i; //记录找到在哪个下标
                    break;
                }
            }
        }

        //如果找到说明任务归属的线路
        if (keyID != -1)
        {
            _taskLineIndex.Remove(keyID); //移除该线路的索引，不再作为首任务出现
            // Drops the current task and everything before it so the head becomes its successor;
            // if the current task was last, the queue empties and nextID stays -1.
            _taskLineDic[keyID].RemoveRange(0, index + 1); //下标之前的任务删除
            //如果没有任务则返回NextID为-1，表示任务线走完
            //如果有则取第一个任务并返回，这样下一个任务就可以解析了
            if (_taskLineDic[keyID].Count > 0)
            {
                nextID = _taskLineDic[keyID][0];
            }
        }
    }

    //生成新的任务并更新原来的数据
    private GL_Task CreateNewNormalTask(int key, bool isNewTaskLine = false, int index = -1)
    {
        //old的TaskID
        int taskID = _taskLineDic[key][0];
        // The queue head is read without removing it; a missing table row returns null and the
        // queue is left unchanged.
        TableNormalTaskData sheetNormalTask = GameDataTable.GetTableNormalTaskData(taskID);
        //如果任务走完就不生成了
        if (sheetNormalTask == null)
        {
            return null;
        }

        GL_Task task = CrearteTask((ETaskType) sheetNormalTask.TaskType);
        if (task != null)
        {
            //新的保存数据
            STaskSimpleData taskSimple = new STaskSimpleData();
            taskSimple._id = taskID;

            //找出下一个任务
            int nextID = -1;
            // The head is popped only once a task object exists, and nextID is peeked from the new
            // head so the task knows its successor.
            _taskLineDic[key].RemoveAt(0);
            if (_taskLineDic[key].Count > 0)
            {
                nextID = _taskLineDic[key][0];
            }

            task.InitNormal(sheetNormalTask, taskSimple, key, nextID); //解析该任务下一个任务

            if (isNewTaskLine)
            {
                //更新保存数据
                Singleton<GL_CoreData>._instance._archivedData_Task._normalTaskList
                    .Add(taskSimple);
                _normalTaskList.Add(task);
                task._taskIndex = index;
            }
            else
            {
                // The replacement path writes into an existing slot, so index must be below the
                // archive count.
                if (index >= Singleton<GL_CoreData>._instance._archivedData_Task._normalTaskList.Count)
                {
                    Debug.LogError("~~~报错");
                }

                // Both archive and runtime lists are written at the same index so they stay
                // aligned by _taskIndex.
                Singleton<GL_CoreData>._instance._archivedData_Task._normalTaskList[index] = taskSimple;
                _normalTaskList[index] = task;
                task._taskIndex = index;
            }
        }
        else
        {
            Debug.LogError("~~~普通任务ID未找到: " + taskID);
        }

        return task;
    }

    #endregion

    #region 检测任务

    //游戏结算后检测任务
    public void GameDataSettlement(SCurrentGameData curGameData)
    {
        // Every task checks itself against the round's data regardless of type.
        foreach (var t in _dailyTaskList)
        {
            t.CheckTask(curGameData);
        }

        foreach (var t in _normalTaskList)
        {
            t.CheckTask(curGameData);
        }
    }

    //检测任务
    public void CheckTask(int value, ETaskType type)
    {
        // Only tasks whose _taskType equals type receive the value, daily first, then normal.
        foreach (var t in _dailyTaskList)
        {
            if (t._taskType == type)
            {
                t.CheckTask(value);
            }
        }

        foreach (var t in _normalTaskList)
        {
            if (t._taskType == type)
            {
                t.CheckTask(value);
            }
        }
    }

    public void UI_TaskCompleted(GL_Task task)
    {
        // Only Completed tasks can be claimed; once Finished, a second call returns early, so the
        // reward is paid once.
        if (task.TaskState != ETaskState.Completed)
        {
            return;
        }

        task.TaskState = ETaskState.Finished;
        Singleton<GL_RewardLogic>._instance.RewardSettlement(task._taskRewardData); //发送任务奖励

        if (task._taskLogic == ETaskLogicType.DailyTask)
        {
            // Counts every finished daily task, this one included, and sends the total.
            int finishTaskCount = 0;
            //计算已完成的每日任务数量
            foreach (var t in _dailyTaskList)
            {
                if (t.TaskState == ETaskState.Finished)
                {
                    finishTaskCount++;
                }
            }

            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Task_Daily, finishTaskCount);
        }
        else if (task._taskLogic == ETaskLogicType.NormalTask)
        {
            // A positive _nextID means the line continues; -1 marks its last task.
            if (task._nextID > 0)
            {
                //跳转下一个任务
                int eventID = 7;
                // Logged only when the task ID's last digit is 7, e.g. 107 % 10 = 7.
                if( task._taskSimpleData._id % 10 ==eventID)
                {
                    Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Task_Normal, eventID);
                }
                // The new task takes over the claimed task's slot in both lists.
                CreateNewNormalTask(task._keyID, false, task._taskIndex);
            }
            else
            {
                //把该任务的位置放到最后面（最新进行UI的刷新接收）
                _normalTaskList.Remove(task);
                // The finished last task moves to the end of the runtime list and, matched by
                // reference, of the archive list.
                _normalTaskList.Add(task);
                //数据也逆序一下
                Singleton<GL_CoreData>._instance._archivedData_Task._normalTaskList.Remove(task._taskSimpleData);
                Singleton<GL_CoreData>._instance._archivedData_Task._normalTaskList.Add(task._taskSimpleData);
                //最后面的index再重新赋值
                for (int i = 0; i < _normalTaskList.Count; i++)
                {
                    // Renumbers every slot 0..n-1, because moving the task shifted the ones after
                    // it and replacement by index relies on these values.
                    _normalTaskList[i]._taskIndex = i;
                }
            }
        }

        // Saved after every successful claim, daily or normal.
        Singleton<GL_CoreData>._instance.SaveData_Task();
    }

    public void DoUpdate(float dt)
    {
        foreach (var task in _normalTaskList)
        {
            task.DoUpdate(dt);
        }

        foreach (var task in _dailyTaskList)
        {
            task.DoUpdate(dt);
        }
    }

    #endregion
}
