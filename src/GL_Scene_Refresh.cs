/*
 * Builds a level run from config lists. It stacks pooled module prefabs row by row and registers
 * them in the scene data. It then scatters props, boxes and barriers over random rows, and places
 * best-score and ranking tips. Refresh fixes the order: counters and scene data are reset, then
 * ground, then props, then barriers, then the callback runs. Props and barriers depend on the rows
 * and on _rowIndexList that the ground pass fills. The class also maps prop, barrier and audio
 * enums to configured assets, and keeps two parallax background layers whose bands are reshuffled
 * for each level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GL_Scene_Refresh : Mono_Singleton<GL_Scene_Refresh> {

    #region 配置内容

    [Header("资源预制物")]
    public SPrefabData _prefabData;

    [Header("音效预制物")]
    public SAudioData _audioData;

    [Header("金币关资源")]
    public SSceneResourcesData _goldModeResourcesData;

    [Header("模块配置数据")]
    public List<SModuleRefreshData> _moduleRefreshList = new List<SModuleRefreshData>();

    [Header("道具配置数据")]
    public List<SPropsRefreshData> _propsRefreshData = new List<SPropsRefreshData>();

    [Header("障碍物配置数据")]
    public List<SBarrierRefreshData> _barrierRefreshData = new List<SBarrierRefreshData>();

    [Header("宝箱配置数据")]
    public List<SPropsRefreshData> _boxRefreshData = new List<SPropsRefreshData>();

    [Header("场景资源")]
    public List<SSceneResourcesData> _sceneResourcesData = new List<SSceneResourcesData>();

    [Header("层数提示")]
    public Dz_RowNumTip _rowNumTip;

    [Header("排名提示")]
    public Dz_RankTip _rankTip;

    #endregion

    [Header(" ")]
    public List<GL_Scene_Module> _allSceneModuleList = new List<GL_Scene_Module>();
    public List<Transform> _rowParentList = new List<Transform>();
    /// <summary>
    /// Global number of the next row to place. Each placed module advances it by its row count.
    /// </summary>
    private int _curCreateRow = 1;
    /// <summary>
    /// Picks the parent transform for new modules. It is recomputed as _curCreateRow / 100 after
    /// each config entry.
    /// </summary>
    private int _curArea = 0;
    /// <summary>
    /// Entry n−1 holds row number n until CalculateRandomRow draws it and writes −1, so a row is
    /// drawn for barriers at most once per refresh.
    /// </summary>
    private List<int> _rowIndexList = new List<int>();

    #region 背景层

    public GameObject _bgBlock;
    /// <summary>
    /// The background sub-roots created by BlockInit: 4 in list 1 and 8 in list 2, each covering a
    /// 100-unit band.
    /// </summary>
    public List<GameObject> _liveBlockList1 = new List<GameObject>();
    public List<GameObject> _deadBlockList1 = new List<GameObject>();
    public List<GameObject> _liveBlockList2 = new List<GameObject>();
    public List<GameObject> _deadBlockList2 = new List<GameObject>();

    #endregion

    /// <summary>
    /// Each call builds a new set of background blocks and appends them to the lists.
    /// </summary>
    public void Init() {
        BlockInit();
    }

    /// <summary>
    /// Reads the module folder from disk under Application.dataPath and turns each prefab file path
    /// into a Resources path. For example, ".../Resources/Prefab/Module/A.prefab" becomes
    /// "Prefab/Module/A". The cut starts at the first occurrence of "Prefab" in the full path.
    /// </summary>
    public void RefreshModule() {
        _allSceneModuleList.Clear();
        var path = Application.dataPath + "/Resources/" + "Prefab/Module";
        var files = System.IO.Directory.GetFiles(path, "*", System.IO.SearchOption.AllDirectories);
        foreach (var item in files) {
            if (item.EndsWith(".prefab")) {
                var curPath = item.Replace(@"\", "/");
                curPath = curPath.Substring(curPath.IndexOf("Prefab"));
                curPath = curPath.Substring(0, curPath.Length - ".prefab".Length);
                var data = Resources.Load<GL_Scene_Module>(curPath);
                if (data != null) {
                    _allSceneModuleList.Add(data);
                }
            }
        }
    }

    public void ClearData() {
        _curArea = 0;
        _curCreateRow = 1;
        _rowIndexList.Clear();
    }

    public void SceneRefresh(Action action) {
        // 设置障碍物
        Refresh(action);
    }

    public void RefreshRacing() {
    }

    /// <summary>
    /// Resets the row counters and area, then has the scene data build the gold-mode layout.
    /// </summary>
    public void RefreshGoldMode() {
        ClearData();

        Singleton<GL_SceneData>._instance.RefreshGoldModule();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void Refresh(Action action) {
        ClearData();
        Singleton<GL_SceneData>._instance.ClearData();
        AreaRefresh(1000);
        PropsRefresh();
        BarrierRefresh();
        if (action != null) {
            action();
        }
    }

    /// <summary>
    /// 地面刷新
    /// </summary>
    private void AreaRefresh(int num = 1000) {
        // Background bands are reshuffled before the ground is laid.
        RefreshBlock();
        int index = 0;
        do {
            // Each config entry places modules until its _endRowNumber is reached. The inner loop
            // runs at least once, so every entry places at least one module.
            SModuleRefreshData nowData = _moduleRefreshList[index];
            GL_Scene_Module module = null;
            int randomNum = _curArea;
            // Clamped so an area beyond the configured parents reuses the last one.
            randomNum = Mathf.Clamp(randomNum, 0, _rowParentList.Count - 1);
            Transform rootTrans = _rowParentList[randomNum];
            do {
                // The integer Random.Range excludes its upper bound, so _endModuleIndex itself is
                // never chosen.
                randomNum = UnityEngine.Random.Range(nowData._startModuleIndex, nowData._endModuleIndex);
                module = _allSceneModuleList[randomNum];
                module = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(module);
                // 设置模块的父类
                GL_Tools.TransformMakeZero(module.transform, rootTrans);
                // Rows are 3 units apart. For example, starting at row 1 a module is placed at y
                // 3, and a 5-row module moves the next row to 6.
                module.transform.position = new Vector3(0, _curCreateRow * 3, 0);
                // 将数据保存至 GL_SceneData
                Singleton<GL_SceneData>._instance.AddModule(_curArea, _curCreateRow, module);
                // 刷新变量
                _curCreateRow += module._rowInfos.Length;

                // 提前结束
                if (_curCreateRow > num) {
                    break;
                }
            } while (_curCreateRow < nowData._endRowNumber);
            _curArea = _curCreateRow / 100;
            index++;
        } while (_moduleRefreshList.Count > index && _curCreateRow <= num);

        // Fills row numbers 1 through _curCreateRow inclusive for barrier selection.
        for (int j = 1; j <= _curCreateRow; j++) {
            _rowIndexList.Add(j);
        }

        int bestCount = Singleton<GL_CoreData>._instance._archivedData_Character._bestScore;
        // A best score of 1 or less, or one above the generated rows, gets no tip.
        if (bestCount > 1 && bestCount <= _curCreateRow) {
            SetRowRankTip(string.Empty, Singleton<GL_SceneData>._instance.GetRowByNumber(bestCount));
        }
        if (Mono_Singleton<Dz_FB_View>._instance.IsTotallyComplete) {
            var rankings = Mono_Singleton<Dz_FB_View>._instance._rankingList;
            // The player's own entry is skipped, and each other player's rank is used as the row
            // number for their tip.
            for (int i = 0; i < rankings.Count; i++) {
                if (rankings[i].fbID == Mono_Singleton<Dz_FB_View>._instance._selfID) {
                    continue;
                }
                var row = Singleton<GL_SceneData>._instance.GetRowByNumber(rankings[i].rank);
                if (row != null) {
                    SetRowRankTip(rankings[i].name, row);
                }
            }
        }
    }

    /// <summary>
    /// 道具刷新
    /// </summary>
    private void PropsRefresh() {
        // The maximum is exclusive. With min 0 and the default max 2, each entry places 0 or 1
        // prop.
        int number = 0;
        foreach (var nowData in _propsRefreshData) {
            if (nowData == null) {
                continue;
            }
            number = UnityEngine.Random.Range(nowData._minNumber, nowData._maxNumber);
            for (int i = 0; i < number; i++) {
                GL_Scene_Step step = CalculateRandomStep(nowData._start, nowData._end);
                if (step != null) {
                    // 每个台阶进行刷新
                    StepRefreshProps(step, nowData._type);
                }
            }
        }
        // While the first-box flag is set, exactly one box is tried in rows 50 to 79, and the box
        // config list is ignored.
        if (Singleton<GL_CoreData>._instance._archivedData_Character._isFirstBox) {
            GL_Scene_Step first_box = CalculateRandomStep(50, 80);
            if (first_box != null) {
                StepRefreshProps(first_box, EPropsType.Box);
            }
        } else {
            // Total box budget shared across all box entries.
            int num = Mono_Singleton<GL_BoxSystem>._instance.GetBoxMaxNumber();
            foreach (var nowData in _boxRefreshData) {
                if (nowData == null) {
                    continue;
                }
                if (nowData._type != EPropsType.Box) {
                    continue;
                }
                number = UnityEngine.Random.Range(nowData._minNumber, nowData._maxNumber);
                if (num <= 0) {
                    continue;
                }
                // Each roll is clamped to the remaining budget. For example, a budget of 3 with
                // rolls of 2 then 4 places 2 and then 1, and later entries are skipped once the
                // budget reaches 0.
                if (number > num) {
                    number = num;
                }
                num -= number;
                for (int i = 0; i < number; i++) {
                    GL_Scene_Step step = CalculateRandomStep(nowData._start, nowData._end);
                    if (step != null) {
                        // 每个台阶进行刷新
                        StepRefreshProps(step, nowData._type);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 针对当前台阶进行道具的刷新
    /// </summary>
    public void StepRefreshProps(GL_Scene_Step step, EPropsType type) {

        // Any prop already on the step is detached first, even if the new one cannot be placed.
        if (step._props != null) {
            step.SetProps(null);
        }

        GL_Scene_Props props = GetPrefabByType(type);
        // A pooled instance is taken and registered only if the step accepts props.
        if (step.IsCanRefreshProps) {
            props = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(props);
            step.RefreshProps(props);
            Singleton<GL_SceneData>._instance.AddProps(props);
        }
    }

    /// <summary>
    /// 刷新火箭-特殊情况使用
    /// </summary>
    public GL_Scene_Props RefreshRocket_Special() {
        // Returns the configured prefab itself, not a pooled instance.
        return GetPrefabByType(EPropsType.Rocket);
    }

    /// <summary>
    /// 随机出一个空的台阶数据
    /// </summary>
    private GL_Scene_Step CalculateRandomStep(int startRow, int endRow) {
        GL_Scene_Step nowStep = null;
        int number = 0;
        // Rows are drawn from [startRow, endRow) until one has a step without props. A missing row
        // counts as a miss. After 501 draws it logs an error and returns null.
        do {
            // randomRow 在当前层中进行相对随机
            int randomRow = UnityEngine.Random.Range(startRow, endRow);
            GL_Scene_Row row = Singleton<GL_SceneData>._instance.GetRowByNumber(randomRow);
            if (row != null) {
                nowStep = row.GetWithoutPropsStep();
            }

            number++;
            if (number > 500) {
                Debug.LogError(string.Format("~~~计算随机台阶算法,出错,随机超过500次: {0},{1}", startRow, endRow));
                break;
            }
        } while (nowStep == null);
        return nowStep;
    }

    private void GoldRefresh() {
    }

    /// <summary>
    /// 障碍物刷新
    /// </summary>
    private void BarrierRefresh() {
        int number = 0;
        foreach (var nowData in _barrierRefreshData) {
            if (nowData == null) {
                continue;
            }
            // Same exclusive-maximum counting as for props. Rows for all barrier entries come from
            // the shared _rowIndexList.
            number = UnityEngine.Random.Range(nowData._minNumber, nowData._maxNumber);
            for (int i = 0; i < number; i++) {
                GL_Scene_Row row = CalculateRandomRow(nowData._start, nowData._end);
                if (row != null) {
                    RowRefreshBarrier(row, nowData._type);
                }
            }
        }
    }

    /// <summary>
    /// 随机出一个空的层数据
    /// </summary>
    private GL_Scene_Row CalculateRandomRow(int startRow, int endRow) {
        GL_Scene_Row targetRow = null;
        List<int> list = new List<int>();
        // Only rows not yet drawn (entries still positive) in [startRow, endRow) are candidates.
        for (int i = startRow; i < endRow; i++) {
            int validNumber = _rowIndexList[i - 1];
            if (validNumber > 0) {
                list.Add(validNumber);
            }
        }
        if (list.Count != 0) {
            do {
                int rowNumber = UnityEngine.Random.Range(0, list.Count);
                rowNumber = list[rowNumber];
                list.Remove(rowNumber);
                // A drawn row is marked used even if it is then rejected because it is missing or
                // already has a barrier.
                _rowIndexList[rowNumber - 1] = -1;
                GL_Scene_Row row = Singleton<GL_SceneData>._instance.GetRowByNumber(rowNumber);
                if (row != null && row._barrier == null) {
                    targetRow = row;
                }
            } while (targetRow == null && list.Count != 0);
        }
        return targetRow;
    }

    /// <summary>
    /// 将障碍物分配到具体的层之上
    /// </summary>
    private void RowRefreshBarrier(GL_Scene_Row row, EBarrierType type) {
        GL_Scene_Barrier goalPrefab = GetPrefabByType(type);
        // The row may reject the barrier. RefreshBarrier's result is registered only when it is
        // not null.
        if (row.IsCanRefreshBarrier) {
            goalPrefab = row.RefreshBarrier(goalPrefab);
            if (goalPrefab != null) {
                // 障碍物添加至场景数据中
                Singleton<GL_SceneData>._instance.AddBarrier(goalPrefab);
            }
        }
    }

    public Dz_Cannon_Bullet CreateBullet() {
        // Returns a pooled bullet, or null when no bullet prefab is configured.
        if (_prefabData._bulletPrefab != null) {
            return Mono_Singleton<GL_ResourcePool>._instance.TakeObject(_prefabData._bulletPrefab);
        }
        return null;
    }

    /// <summary>
    /// Maps each prop type to its configured prefab. Any other type yields null.
    /// </summary>
    public GL_Scene_Props GetPrefabByType(EPropsType type) {
        GL_Scene_Props result = null;
        switch (type) {
            case EPropsType.Gem:
                result = _prefabData._genPrefab;
                break;
            case EPropsType.Spikeweed:
                result = _prefabData._spikeweedPrefab;
                break;
            case EPropsType.Cap:
                result = _prefabData._capPrefab;
                break;
            case EPropsType.Magnet:
                result = _prefabData._magnetPrefab;
                break;
            case EPropsType.Bomb:
                result = _prefabData._bombPrefab;
                break;
            case EPropsType.GemBag:
                result = _prefabData._genBagPrefab;
                break;
            case EPropsType.ToxicSmog:
                result = _prefabData._toxicSmogPrefab;
                break;
            case EPropsType.Rocket:
                result = _prefabData._rocketPrefab;
                break;
            case EPropsType.Box:
                result = _prefabData._boxPrefab;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Maps each barrier type to its configured prefab. Any other type yields null.
    /// </summary>
    public GL_Scene_Barrier GetPrefabByType(EBarrierType type) {
        GL_Scene_Barrier result = null;
        switch (type) {
            case EBarrierType.Gear:
                result = _prefabData._gearPrefab;
                break;
            case EBarrierType.Bat:
                result = _prefabData._batPrefab;
                break;
            case EBarrierType.Cannon:
                result = _prefabData._cannonPrefab;
                break;
            case EBarrierType.Dragon:
                result = _prefabData._dragonPrefab;
                break;
            case EBarrierType.Pulverizer:
                result = _prefabData._pulverizerPrefab;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns the configured clip for each listed audio type, or null for any other type.
    /// </summary>
    public GL_Audio GetAudioClip(EAudioType type) {
        switch (type) {
            case EAudioType.BGM:
                return _audioData._bgm;
            case EAudioType.Brow:
                return _audioData._brow;
            case EAudioType.Click:
                return _audioData._button;
            case EAudioType.Coin:
                return _audioData._coin;
            case EAudioType.Failure:
                return _audioData._fail;
            case EAudioType.Fall:
                return _audioData._fall;
            case EAudioType.Hurt:
                return _audioData._hurt;
            case EAudioType.Jump:
                return _audioData._jump;
            case EAudioType.Pulverizer:
                return _audioData._pulverizer;
            case EAudioType.Spring:
                return _audioData._spring;
            case EAudioType.BlastOff:
                return _audioData._blastoff;
            case EAudioType.GoldMode:
                return _audioData._goldMode;
            case EAudioType.OpenBox:
                return _audioData._openBox;
            case EAudioType.ScreenShot:
                return _audioData._screenShot;
            case EAudioType.CostGold:
                return _audioData._costGold;
            case EAudioType.Slots:
                return _audioData._stols;
        }
        return null;
    }

    /// <summary>
    /// 设置层数提示
    /// </summary>
    public Dz_RowNumTip SetRowNumTip(int num, GL_Scene_Row row) {
        Dz_RowNumTip target = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(_rowNumTip);

        float offsety_left = row._leftBorderObject.transform.position.y;
        BoxCollider2D bc2D_left = row._leftBorderObject.GetComponent<BoxCollider2D>();
        BoxCollider2D bc2D_right = row._rightBorderObject.GetComponent<BoxCollider2D>();
        // These are the inner edges of the border colliders in world x, taken from collider size
        // and offset. For example, a left wall at −5 and a right wall at 5, each 1 wide with no
        // offset, give −4.5 and 4.5.
        float offsetx_left = bc2D_left.size.x / 2 + bc2D_left.offset.x + row._leftBorderObject.transform.position.x;
        float offsetx_right = -bc2D_right.size.x / 2 - bc2D_right.offset.x + row._rightBorderObject.transform.position.x;
        float offset = 0.8f;
        target.gameObject.transform.parent = row.transform;
        // The tip is centered between the inner edges and sits 0.8 above the left border. With the
        // edges above, that puts it at x 0.
        target.gameObject.transform.position = new Vector3((offsetx_left + offsetx_right) / 2, offsety_left + offset, 0);
        target.gameObject.transform.localRotation = Quaternion.identity;
        target.SetNum(num);

        Singleton<GL_SceneData>._instance._tipsDic.Add(target);
        return target;
    }

    /// <summary>
    /// 设置层排名提示
    /// </summary>
    public Dz_RankTip SetRowRankTip(string str, GL_Scene_Row row) {
        Dz_RankTip target = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(_rankTip);

        float offsety_left = row._leftBorderObject.transform.position.y;
        BoxCollider2D bc2D_left = row._leftBorderObject.GetComponent<BoxCollider2D>();
        BoxCollider2D bc2D_right = row._rightBorderObject.GetComponent<BoxCollider2D>();
        float offsetx_left = bc2D_left.size.x / 2 + bc2D_left.offset.x + row._leftBorderObject.transform.position.x;
        float offsetx_right = -bc2D_right.size.x / 2 - bc2D_right.offset.x + row._rightBorderObject.transform.position.x;
        float offset = 0.6f;
        target.gameObject.transform.parent = row.transform;
        // Unlike the row-number tip, this one sits at the left inner edge and 0.6 above.
        target.gameObject.transform.position = new Vector3(offsetx_left, offsety_left + offset, 0);
        target.gameObject.transform.localRotation = Quaternion.identity;
        target.SetFBRanking(row._realRowNumber, str);

        Singleton<GL_SceneData>._instance._rankTipsDic.Add(target);
        return target;
    }
    /// <summary>
    /// A null target is ignored.
    /// </summary>
    public void SetRowNumActive(Dz_RowNumTip target) {
        if (target != null) {
            target.SetActive();
        }
    }

    /// <summary>
    /// Builds two parallax layers of background blocks under a new root: 4 bands on the
    /// "BackGround" layer and 8 bands on "BackGround1", each band 100 units tall.
    /// </summary>
    private void BlockInit() {
        GameObject root = new GameObject();
        root.name = "BG_Block";
        root.transform.parent = this.transform;

        for (int i = 0; i < 4; i++) {
            GameObject subRoot = new GameObject();
            subRoot.name = "bgBlock_1 " + i;
            float tempY = 0;
            do {
                GameObject temp = Instantiate(_bgBlock);
                // The block is placed while its sub-root is still at the origin, so after
                // parenting the position becomes its offset within the band.
                temp.transform.position = new Vector3(UnityEngine.Random.Range(-7f, 7f), tempY, 0);
                temp.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.3f, 1f);
                // Gaps of 6 to 20 units are added until y reaches 100, so each band holds a random
                // number of blocks.
                tempY += UnityEngine.Random.Range(6f, 20f);
                temp.transform.parent = subRoot.transform;
                temp.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("BackGround");
            } while (tempY < 100);
            // Sub-roots are stacked at 0, 100, 200 and so on, so layer 1 covers 0 to 400 and layer
            // 2 covers 0 to 800.
            subRoot.transform.position = Vector3.up * i * 100;
            subRoot.transform.parent = root.transform;
            _liveBlockList1.Add(subRoot);
        }
        for (int i = 0; i < 8; i++) {
            GameObject subRoot = new GameObject();
            subRoot.name = "bgBlock_2 " + i;
            float tempY = 0;
            do {
                GameObject temp = Instantiate(_bgBlock);
                temp.transform.position = new Vector3(UnityEngine.Random.Range(-8f, 8f), tempY, 0);
                temp.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.4f, 1.2f);
                tempY += UnityEngine.Random.Range(6f, 22f);
                temp.transform.parent = subRoot.transform;
                temp.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("BackGround1");
            } while (tempY < 100);
            subRoot.transform.position = Vector3.up * i * 100;
            subRoot.transform.parent = root.transform;
            _liveBlockList2.Add(subRoot);
        }
    }

    /// <summary>
    /// Gives each sub-root a different band, drawn without repeats: 0 to 3 for layer 1 and 0 to 7
    /// for layer 2. Band order is reshuffled for every level, and this depends on there being no
    /// more sub-roots than bands.
    /// </summary>
    public void RefreshBlock() {
        var list = new List<int>() { 0, 1, 2, 3 };
        foreach (var item in _liveBlockList1) {
            int band = list[UnityEngine.Random.Range(0, list.Count)];
            item.transform.position = Vector3.up * 100 * band;
            list.Remove(band);
        }

        list = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
        foreach (var item in _liveBlockList2) {
            int band = list[UnityEngine.Random.Range(0, list.Count)];
            item.transform.position = Vector3.up * 100 * band;
            list.Remove(band);
        }
    }
}

/// <summary>
/// One ground segment. Modules are taken from the index range [_startModuleIndex, _endModuleIndex)
/// until the row count reaches _endRowNumber.
/// </summary>
[Serializable]
public class SModuleRefreshData {
    [GL_Name("层高范围")]
    public string _name;
    [GL_Name("结束层数")]
    public int _endRowNumber;
    [GL_Name("起始模块编号")]
    public int _startModuleIndex;
    [GL_Name("终止模块编号")]
    public int _endModuleIndex;
}

/// <summary>
/// One prop or box spawn rule. Rows come from [_start, _end), and the count comes from [_minNumber,
/// _maxNumber).
/// </summary>
[Serializable]
public class SPropsRefreshData {
    [GL_Name("道具-范围")]
    public string _name;
    [GL_Name("道具类型")]
    public EPropsType _type;
    [GL_Name("层 起点")]
    public int _start;
    [GL_Name("层 终点")]
    public int _end;
    [GL_Name("刷新最小数量")]
    public int _minNumber;
    [GL_Name("刷新最大数量")]
    public int _maxNumber = 2;
}

/// <summary>
/// One barrier spawn rule. Rows come from [_start, _end), and the count comes from [_minNumber,
/// _maxNumber).
/// </summary>
[Serializable]
public class SBarrierRefreshData {
    [GL_Name("障碍物-范围")]
    public string _name;
    [GL_Name("障碍物类型")]
    public EBarrierType _type;
    [GL_Name("层 起点")]
    public int _start;
    [GL_Name("层 终点")]
    public int _end;
    [GL_Name("刷新最小数量")]
    public int _minNumber;
    [GL_Name("刷新最大数量")]
    public int _maxNumber = 2;
}
