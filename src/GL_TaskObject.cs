/*
 * Defines the task model. A GL_Task is built from a normal or daily table row plus its saved
 * progress record, and it counts progress toward a target. How progress counts depends on the
 * record type: one game sets the value, one day and all time add to it, and seconds only counts
 * within a time limit. Reaching the target clamps the progress and marks the task completed. Every
 * progress change is saved, and each change into or out of completed adjusts the task system's tip
 * counter. Subclasses turn the current game data, or the skin manager's unlock counts, into a
 * progress value.
 */
using DataModule;
using UnityEngine;

#region 任务父类
public class GL_Task
{
    public ETaskLogicType _taskLogic;
    public STaskSimpleData _taskSimpleData;
    public ETaskType _taskType;
    /// <summary>
    /// The property setters below also write to this saved record, so it must be assigned before
    /// TaskState or the progress property is set.
    /// </summary>
    public int _taskTypeSupplement;        //任务类型补充：如道具类型，障碍类型
    public ETaskRecordType _taskRecordType;
    public int _taskRecordTypeSupplement; //任务记录类型补充：如1秒内（1orSeconds）
    public int _taskRecordNumber_Target;       //任务记录的目标数值

    public int _taskDescription;           //任务的描述
    public SRewardData _taskRewardData;       //奖励的信息

    /// <summary>
    /// Assigned directly during init so that loading does not trigger a save; after that, changes
    /// go through TaskRecordNumber_Actually.
    /// </summary>
    private int _taskRecordNumber_Actually;//任务记录的实际数值，只能在本类中被赋值

    public int _taskIndex;
    public int _keyID;
    public int _nextID;
    /// <summary>
    /// 是否完成
    /// </summary>
    private ETaskState _taskState;
    #region 初始化
    /// <summary>
    /// 初始化普通任务的数据
    /// </summary>
    /// <param name="data">基础的配置数据</param>
    /// <param name="simpleData">保存的存档数据</param>
    /// <param name="keyID">该任务的ID</param>
    /// <param name="nextID">下一个恒定的ID</param>
    public void InitNormal(TableNormalTaskData data, STaskSimpleData simpleData,int keyID,int nextID)
    {
        _taskLogic = ETaskLogicType.Normal;
        _taskSimpleData = simpleData;

        _taskType = (ETaskType)data.TaskType;
        _taskTypeSupplement = data.TaskTypeSupplement;
        _taskRecordType = (ETaskRecordType)data.TaskRecordType;
        _taskRecordTypeSupplement = data.TaskRecordTypeSupplement;
        _taskRecordNumber_Target = data.TaskRecordNumber;

        _taskDescription = data.TaskDescription;
        _taskRewardData = new SRewardData(data.TaskRewardType, data.TaskRewardValue);

        // Restores the saved progress into the field, then the saved state through the property,
        // which counts a saved completed task toward the tip counter.
        _taskRecordNumber_Actually = simpleData._value;
        TaskState = simpleData._taskState;

        _keyID = keyID;
        _nextID = nextID;

        InitOneself();
    }
    public void InitDaily(TableDailyTaskData data, STaskSimpleData simpleData)
    {
        _taskLogic = ETaskLogicType.DailyTask;
        _taskSimpleData = simpleData;

        _taskType = (ETaskType)data.TaskType;
        _taskTypeSupplement = data.TaskTypeSupplement;
        _taskRecordType = (ETaskRecordType)data.TaskRecordType;
        _taskRecordTypeSupplement = data.TaskRecordTypeSupplement;
        _taskRecordNumber_Target = data.TaskRecordNumber;

        _taskDescription = data.TaskDescription;
        _taskRewardData = new SRewardData(data.TaskRewardType, data.TaskRewardValue);

        _taskRecordNumber_Actually = simpleData._value;
        TaskState = simpleData._taskState;

        InitOneself();
    }

    public void RefreshOneDayTask()
    {
        if(_taskLogic == ETaskLogicType.Normal)
        {
            if (_taskRecordType == ETaskRecordType.OneDay)
            {
                // Only normal tasks with a one-day record type are reset here; the property setter
                // saves the zero.
                TaskRecordNumber_Actually = 0;
            }
        }
    }
    /// <summary>
    /// 检查任务是否完成
    /// </summary>
    /// <returns>如果满足当前判定条件返回ture</returns>
    protected bool IsCompletedTask()
    {
        if (TaskState != ETaskState.Underway)
        {
            return false;
        }
        // Clamps overshoot; for example, a target of 10 with 12 recorded stores 10 and marks the
        // task completed.
        if (_taskRecordNumber_Target <= TaskRecordNumber_Actually)
        {
            TaskRecordNumber_Actually = _taskRecordNumber_Target;
            TaskState = ETaskState.Completed;
            return true;
        }
        return false;

    }
    #endregion

    public ETaskState TaskState
    {
        get => _taskState;
        set 
        {
            if (_taskState != value)
            {
                // Counts how many tasks are completed for the tip display: it rises on entering
                // completed and falls when the saved state was completed.
                if(value == ETaskState.Completed)
                {
                    GL_TaskSystem._instance._isShowTaskTips++;
                }
                else if(_taskSimpleData._taskState == ETaskState.Completed)
                {
                    GL_TaskSystem._instance._isShowTaskTips--;
                }
                _taskState = value;
                _taskSimpleData._taskState = value;
            }
        }
    }
    public int TaskRecordNumber_Actually
    {
        get => _taskRecordNumber_Actually;
        set
        {
            // Skips the save when the value is unchanged.
            if (_taskRecordNumber_Actually != value)
            {
                _taskRecordNumber_Actually = value;
                _taskSimpleData._value = value;
                GL_CoreData._instance.SaveData_Task();
            }
        }
    }

    /// <summary>
    /// 先从父类检查任务是否完成
    /// </summary>
    public virtual void InitOneself()
    {
        IsCompletedTask();
    }
    /// <summary>
    /// 任务逻辑检查后,根据值查询是否完成
    /// </summary>
    /// <param name="curGameData"></param>
    public virtual void CheckTask(SCurrentGameData curGameData)
    {

    }
    /// <summary>
    /// 直接根据值查询是否完成
    /// </summary>
    /// <param name="value"></param>
    public virtual void CheckTask(int value)
    {
        if (TaskState != ETaskState.Underway)
        {
            return;
        }

        if (_taskRecordType == ETaskRecordType.OneGame)
        {
            // One-game tasks replace the progress with the given value, but only while game time
            // is above zero.
            if (GL_CoreData._instance._theGameTime > 0)
            {
                TaskRecordNumber_Actually = value;
            }
        }
        else if (_taskRecordType == ETaskRecordType.OneDay || _taskRecordType == ETaskRecordType.AllTime)
        {
            // One-day and all-time tasks add the value to what is already recorded.
            TaskRecordNumber_Actually += value;
        }
        else if(_taskRecordType == ETaskRecordType.Seconds)
        {
            // Seconds tasks record only while game time is non-zero and within the limit; for
            // example, with a limit of 60, a call at 45 seconds records and one at 61 does not.
            if (GL_CoreData._instance._theGameTime!=0 && GL_CoreData._instance._theGameTime <= _taskRecordTypeSupplement)
            {
                TaskRecordNumber_Actually = value;
            }
        }
        IsCompletedTask();
    }
    /// <summary>
    /// 給秒数任务检测用的
    /// </summary>
    /// <param name="dt"></param>
    public void DoUpdate(float dt)
    {
        // Only seconds tasks poll each frame; the subclass override of CheckTask works out the
        // value from the current game data.
        if (_taskRecordType == ETaskRecordType.Seconds)
        {
            if(TaskState == ETaskState.Underway)//如果任务仍在进行中
            {
                //当秒数任务的时间未超过指定时间时
                if(GL_CoreData._instance._theGameTime <= _taskRecordTypeSupplement)
                {
                    CheckTask(GL_CoreData._instance._curGameData);
                }           
            }
        }

    }
}

public class GL_Task_EludeBarrier : GL_Task
{
    public EBarrierType _barrierType;
    public override void InitOneself()
    {
        _barrierType = (EBarrierType)_taskTypeSupplement;

        base.InitOneself();//这句话一定要在最后，因为他需要检查上边的基础数据

    }
    public override void CheckTask(SCurrentGameData curGameData)
    {
        int _value = GetActuallyValue(curGameData);
        CheckTask(_value);
    }
    private int GetActuallyValue(SCurrentGameData curGameData)
    {
        return 0;
    }
}

public class GL_Task_ExistingDecorate : GL_Task
{
    public override void InitOneself()
    {
        int _value = GL_SkinManager._instance._unlockSkinDecorateDic.Count;

        // Adds only the gap between the unlocked decoration count and the recorded progress; for
        // example, 5 unlocked with 3 recorded adds 2 through CheckTask, which also runs the
        // completion check.
        _value -= TaskRecordNumber_Actually;
        if (_value > 0)
        {
            CheckTask(_value);
        }      
    }
}

public class GL_Task_ExistingHero : GL_Task
{
    public override void InitOneself()
    {
        int _value = 0;
        _value -= TaskRecordNumber_Actually;
        if (_value > 0)
        {
            CheckTask(_value);
        }
    }
}

public class GL_Task_ExistingTrail : GL_Task
{
    public override void InitOneself()
    {
        // Works like the decoration task, using the unlocked trail count.
        int _value = GL_SkinManager._instance._unlockSkinTrailDic.Count;
        _value -= TaskRecordNumber_Actually;
        if (_value > 0)
        {
            CheckTask(_value);
        }
    }
}

public class GL_Task_GainProps : GL_Task
{
    public EPropsType _propsType;
    public override void InitOneself()
    {
        _propsType = (EPropsType)_taskTypeSupplement;

        base.InitOneself();//这句话一定要在最后，因为他需要检查上边的基础数据

    }
    public override void CheckTask(SCurrentGameData curGameData)
    {
        int _value = GetActuallyValue(curGameData);
        CheckTask(_value);
    }
    /// <summary>
    /// Maps the prop type to the matching gain counter in the current game data; boxes sum the
    /// wooden, silver and gold counts, and any other type gives 0.
    /// </summary>
    private int GetActuallyValue(SCurrentGameData curGameData)
    {
        int value = 0;
        switch (_propsType)
        {
            case EPropsType.Gem:
                value = curGameData._gainGemNum;
                break;
            case EPropsType.Spikeweed:
                value = curGameData._gainSpikeweedNum;
                break;
            case EPropsType.Cap:
                value = curGameData._gainCapNum;
                break;
            case EPropsType.Magnet:
                value = curGameData._gainMagnetNum;
                break;
            case EPropsType.Bomb:
                value = curGameData._gainBombNum;
                break;
            case EPropsType.GemBag:
                value = curGameData._gainGemBagNum;
                break;
            case EPropsType.ToxicSmog:
                value = curGameData._gainToxicSmogNum;
                break;
            case EPropsType.Rocket:
                value = curGameData._gainRocketNum;
                break;
            case EPropsType.Box:
                value = curGameData._boxWoodenNum + curGameData._boxSilverNum + curGameData._boxGoldNum;
                break;
        }
        return value;
    }
}

public class GL_Task_SkipStep : GL_Task
{
    public override void CheckTask(SCurrentGameData curGameData)
    {
        // Uses the current row number as the progress value, so the record type decides whether it
        // replaces or adds.
        int _value = curGameData._rowNum;

        CheckTask(_value);
    }
}

#endregion
