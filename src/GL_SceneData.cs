/*
 * Holds the current level's scene contents: modules, a lookup of rows by absolute row number,
 * props, barriers and tips. AddModule registers each row of a placed module so GetRowByNumber can
 * find it. RefreshActivateRow and DoUpdate both walk row numbers relative to the hero's current
 * row in GL_CoreData, and they share _activateRowNum as the upper bound. ClearData releases every
 * pooled object and resets that bound, so activation restarts from row 1. RefreshGoldModule builds
 * a whole gold level in one pass on top of that cleared state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 当前关卡的场景数据: 模块, 层, 道具, 障碍, 提示
/// </summary>
public class GL_SceneData : Singleton<GL_SceneData>
{
    public Dz_Scene_ControlMode _controlMode;

    /// <summary>
    /// Tip objects are public so other code can add them, but they are released and cleared here in
    /// ClearData.
    /// </summary>
    public List<Dz_RowNumTip> _tipsDic = new List<Dz_RowNumTip>();
    public List<Dz_RankTip> _rankTipsDic = new List<Dz_RankTip>();

    private List<GL_Scene_Module> _moduleList = new List<GL_Scene_Module>();
    /// <summary>
    /// Keyed by each row's _realRowNumber. A later module that reports the same number replaces the
    /// earlier row.
    /// </summary>
    private Dictionary<int, GL_Scene_Row> _rowDic = new Dictionary<int, GL_Scene_Row>();
    private List<GL_Scene_Props> _propsList = new List<GL_Scene_Props>();
    private List<GL_Scene_Barrier> _barrierList = new List<GL_Scene_Barrier>();

    //主角前方激活的层数
    private int _activateNum = 8;
    //已激活到的层
    private int _activateRowNum;
    //金币关的层数
    private int _goldRowNum = 150;

    public GL_Scene_Row GetRowByNumber(int number)
    {
        // Returns null for any number with no registered row, including zero, negatives and rows
        // past the built range. Callers skip those.
        GL_Scene_Row row;
        _rowDic.TryGetValue(number, out row);
        return row;
    }

    /// <summary>
    /// 模块放在 row 层起 (第 row 层在 y = 3(row-1))
    /// </summary>
    public void AddModule(int area, int row, GL_Scene_Module module)
    {
        // The module's index passed to Init is its position in _moduleList, so the list append
        // must come first.
        _moduleList.Add(module);
        // Init receives row - 1. The module's _rowInfos are read only after this call, so Init is
        // expected to fill in their _realRowNumber values.
        module.Init(row - 1, area, _moduleList.Count - 1);
        foreach (var item in module._rowInfos)
        {
            _rowDic[item._realRowNumber] = item;
        }
    }

    public void AddProps(GL_Scene_Props props)
    {
        _propsList.Add(props);
    }

    public void AddBarrier(GL_Scene_Barrier barrier)
    {
        _barrierList.Add(barrier);
        barrier.State = EBarrierState.unActive;
    }

    public void ClearData()
    {
        // Each pooled object is released before the lists are cleared, so no object stays out of
        // the pool without being tracked.
        foreach (var item in _moduleList)
        {
            item.ClearData();
        }
        foreach (var item in _propsList)
        {
            item.Resource_Destory();
        }
        foreach (var item in _barrierList)
        {
            item.Resource_Destory();
        }
        foreach (var item in _tipsDic)
        {
            item.Resource_Destory();
        }
        foreach (var item in _rankTipsDic)
        {
            item.Resource_Destory();
        }
        _moduleList.Clear();
        _rowDic.Clear();
        _propsList.Clear();
        _barrierList.Clear();
        _tipsDic.Clear();
        _rankTipsDic.Clear();
        // Resetting to 0 makes the next RefreshActivateRow start again from row 1.
        _activateRowNum = 0;
    }

    /// <summary>
    /// 激活主角前方的层 (isSpecial: 火箭, 复活, 准备后一次跨越多层, 同样补齐)
    /// </summary>
    public void RefreshActivateRow(bool isSpecial)
    {
        // For example, with the hero on row 10 and _activateNum 8, end is 18. If rows up to 12 are
        // already active, only rows 13 to 18 are activated, and the counter becomes 18.
        int end = Singleton<GL_CoreData>._instance._curGameData._rowNum + _activateNum;
        for (int i = _activateRowNum + 1; i <= end; i++)
        {
            GL_Scene_Row row = GetRowByNumber(i);
            if (row != null)
            {
                row.ActivateRow(true);
            }
        }
        // The counter never moves backward, so a lower end activates nothing and keeps the old
        // value.
        if (end > _activateRowNum)
        {
            _activateRowNum = end;
        }
    }

    /// <summary>
    /// 金币关: 只用第一段模块, 全部台阶放宝石, 换金币关资源
    /// </summary>
    public void RefreshGoldModule()
    {
        ClearData();

        GL_Scene_Refresh refresh = Mono_Singleton<GL_Scene_Refresh>._instance;
        // Only the first refresh entry and the first row parent are used.
        SModuleRefreshData data = refresh._moduleRefreshList[0];
        Transform rootTrans = refresh._rowParentList[0];
        int curRow = 1;
        // The loop stops only once curRow passes 150, so the last module can run past that row.
        // For example, curRow 148 with a 4-row module ends at row 151.
        while (curRow <= _goldRowNum)
        {
            // The integer Random.Range excludes its maximum, so the index runs from
            // _startModuleIndex to _endModuleIndex - 1.
            int index = Random.Range(data._startModuleIndex, data._endModuleIndex);
            GL_Scene_Module module = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(refresh._allSceneModuleList[index]);
            GL_Tools.TransformMakeZero(module.transform, rootTrans);
            module.transform.position = new Vector3(0, curRow * 3, 0);
            AddModule(0, curRow, module);
            // Advances by the module's row count, so the next module starts on the first row after
            // it.
            curRow += module._rowInfos.Length;
        }

        foreach (var row in _rowDic.Values)
        {
            row.RefreshResources(refresh._goldModeResourcesData);
            foreach (var step in row._stepInfos)
            {
                // Null steps and steps that cannot take props are skipped. Every other step gets a
                // gem.
                if (step != null && step.IsCanRefreshProps)
                {
                    Mono_Singleton<GL_Game>._instance.StepRefresh_Specific(step, EPropsType.Gem);
                }
            }
        }
    }

    /// <summary>
    /// 主角附近已激活的层 (障碍物) 更新
    /// </summary>
    public void DoUpdate(float dt)
    {
        // Updates rows from three below the hero up to the highest activated row. For example, row
        // 10 with 18 activated updates rows 7 to 18. Rows below 1 are not registered and are
        // skipped.
        int start = Singleton<GL_CoreData>._instance._curGameData._rowNum - 3;
        for (int i = start; i <= _activateRowNum; i++)
        {
            GL_Scene_Row row = GetRowByNumber(i);
            if (row != null)
            {
                row.DoUpdate(dt);
            }
        }
    }
}
