/*
 * Holds the inspector asset tables and the runtime parts of a vertically stacked level of rows.
 * The tables are prop and barrier prefabs, audio clips and per-depth sprite sets. The components
 * are rows, steps, walls and several collectible props. A row is initialised with a base row
 * number, which gives its in-game number and picks a sprite set by depth. It then resets its step
 * slots, and dead-end steps respawn a spikeweed. A step holds at most one prop and a row at most
 * one barrier; replacing either through SetProps or SetBarriers puts the old object into the
 * destroy state. Each prop overrides Init_Self, DoUpdate and Activate from GL_Scene_Props. The
 * bomb, gem bag and magnet look up rows near the player's current row through GL_SceneData and
 * change their barriers and props.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

#region 资源数据
/// <summary>
/// 场景资源数据
/// </summary>
[Serializable]
public class SPrefabData 
{
	[Header("------------------------道具------------------------")]
	[GL_Name("宝石")]
    public GL_Scene_Props _genPrefab;
	[GL_Name("地刺")]
    public GL_Scene_Props _spikeweedPrefab;
    [GL_Name("帽子")]
    public GL_Scene_Props _capPrefab;
    [GL_Name("磁铁")]
    public GL_Scene_Props _magnetPrefab;
    [GL_Name("炸弹")]
    public GL_Scene_Props _bombPrefab;
    [GL_Name("宝石袋")]
    public GL_Scene_Props _genBagPrefab;
	[GL_Name("毒雾")]
	public GL_Scene_Props _toxicSmogPrefab;
	[GL_Name("火箭")]
	public GL_Scene_Props _rocketPrefab;
	[GL_Name("宝箱")]
    public GL_Scene_Props _boxPrefab;

	[Header("------------------------障碍------------------------")]

	[GL_Name("齿轮")]
	public GL_Scene_Barrier _gearPrefab;
	[GL_Name("蝙蝠")]
	public GL_Scene_Barrier _batPrefab;
	[GL_Name("飞龙")]
	public GL_Scene_Barrier _dragonPrefab;
	[GL_Name("粉碎机")]
	public GL_Scene_Barrier _pulverizerPrefab;
	[GL_Name("火炮")]
	public GL_Scene_Barrier _cannonPrefab;
	[GL_Name("火炮-子弹")]
	public Dz_Cannon_Bullet _bulletPrefab;
}
/// <summary>
/// 音频资源
/// </summary>
[Serializable]
public class SAudioData
{
	[GL_Name("背景音")]
    public GL_Audio _bgm;

	[GL_Name("射箭")]
	public GL_Audio _brow;

	[GL_Name("按钮")]
	public GL_Audio _button;

	[GL_Name("金币")]
	public GL_Audio _coin;

	[GL_Name("失败")]
	public GL_Audio _fail;

	[GL_Name("下落")]
	public GL_Audio _fall;

	[GL_Name("受伤")]
	public GL_Audio _hurt;

	[GL_Name("跳跃")]
	public GL_Audio _jump;

	[GL_Name("粉碎机")]
	public GL_Audio _pulverizer;

	[GL_Name("弹簧")]
	public GL_Audio _spring;

	[GL_Name("升空")]
	public GL_Audio _blastoff;

	[GL_Name("金币关背景音")]
	public GL_Audio _goldMode;

	[GL_Name("开宝箱")]
	public GL_Audio _openBox;

	[GL_Name("屏幕截图分享")]
	public GL_Audio _screenShot;

	[GL_Name("花费金币")]
	public GL_Audio _costGold;

	[GL_Name("老虎机")]
	public GL_Audio _stols;
}

[Serializable]
public class SSceneResourcesData
{
    //一个等级对应一个资源管理
    [GL_Name("深度")]
    public string _name;
    [GL_Name("台阶")]
    public List<Sprite> _stepSprites = new List<Sprite>();
    [GL_Name("墙0")]
    public List<Sprite> _wall0 = new List<Sprite>();
    [GL_Name("墙1")]
    public List<Sprite> _wall1 = new List<Sprite>();
    [GL_Name("墙2")]
    public List<Sprite> _wall2 = new List<Sprite>();
    [GL_Name("墙3")]
    public List<Sprite> _wall3 = new List<Sprite>();
    [GL_Name("墙4")]
    public List<Sprite> _wall4 = new List<Sprite>();
    [GL_Name("墙5")]
    public List<Sprite> _wall5 = new List<Sprite>();

    /// <summary>
    /// Returns a random step sprite, or null when the list is empty. UnityEngine.Random.Range with
    /// ints excludes the upper bound, so the result is always a valid index.
    /// </summary>
    public Sprite GetStepSprite()
    {
        if (_stepSprites.Count == 0)
        {
            return null;
        }
        return _stepSprites[UnityEngine.Random.Range(0, _stepSprites.Count)];
    }

    /// <summary>
    /// Maps a wall index to one of the six lists: 1 to 5 select _wall1 to _wall5, and every other
    /// value, including 0 and negatives, falls back to _wall0. Rows pass their _leftBorder and
    /// _rightBorder here.
    /// </summary>
    public Sprite GetWallSprite(int index)
    {
        List<Sprite> list = null;

        if (index == 1)
        {
            list = _wall1;
        }
        else if (index == 2)
        {
            list = _wall2;
        }
        else if (index == 3)
        {
            list = _wall3;
        }
        else if (index == 4)
        {
            list = _wall4;
        }
        else if (index == 5)
        {
            list = _wall5;
        }
        else
        {
            list = _wall0;
        }

        // The selected list must hold at least one sprite; with zero entries Range returns 0 and
        // the indexer below throws.
        int indexNum = UnityEngine.Random.Range(0, list.Count);

        return list[indexNum];
    }
}
#endregion

#region 场景实体

#region 场景类
/// <summary>
/// One horizontal row of a module. It tracks its wall sprites, its step slots and at most one
/// dynamic barrier, and its in-game row number is the base number passed to Init plus
/// _moduleRowNumber.
/// </summary>
public class GL_Scene_Row : MonoBehaviour
{
    [GL_Name("所属模块")]
    public GL_Scene_Module _ownModule;
	public ERowType _rowType;
	public int _leftBorder;
	public int _rightBorder;
	public GL_Scene_Wall _leftBorderObject;
    public GL_Scene_Wall _rightBorderObject;
    [GL_Name("模块中 层高")]
    public int _moduleRowNumber;
    [GL_Name("游戏中 层高")]
    public int _realRowNumber;

    public GL_Scene_Barrier _barrier;

	public Dz_RowNumTip _numTip;

    public GL_Scene_Step[] _stepInfos = new GL_Scene_Step[4];

    /// <summary>
    /// True while no barrier is assigned; only one dynamic barrier exists per row.
    /// </summary>
    public bool IsCanRefreshBarrier
    {
        get
        {
            return _barrier == null;
        }
    }

    /// <summary>
    /// Prepares a reused row for the given base row number. It drops the barrier reference, resets
    /// every step, reskins walls and steps for the depth band, and attaches a row number tip on
    /// every tenth real row.
    /// </summary>
    public void Init(int rowNumber)
    {
        // The reference is only cleared here, so any leftover barrier is not put into the destroy
        // state; ClearData is the path that does that.
        _barrier = null;

        _realRowNumber = rowNumber + _moduleRowNumber;

        foreach (var step in _stepInfos)
        {
            if(step == null)
            {
                continue;
            }
            step.Init();
        }

        // Turns the base row number into a sprite-set index. Numbers above 350 wrap back by 350
        // once, then each 50 rows is one band, clamped to 0..6. Examples: 120 gives 2, 420 gives
        // 70 and then 1, and 349 gives 6.
        if(rowNumber > 350)
        {
            rowNumber -= 350;
        }

        rowNumber /= 50;
        rowNumber = Mathf.Clamp(rowNumber, 0, 6);

        //更新资源
        var data = GL_Scene_Refresh._instance._sceneResourcesData[rowNumber];
        RefreshResources(data);

        // The tip uses the real row number, so with a base of 40 and _moduleRowNumber 10 the tip
        // appears on row 50.
        if(_realRowNumber % 10 ==0)
        {
			_numTip = GL_Scene_Refresh._instance.SetRowNumTip(_realRowNumber, this);
        }
    }

    /// <summary>
    /// 更新资源
    /// </summary>
    public void RefreshResources(SSceneResourcesData data)
    {
        _leftBorderObject._sprite.sprite = data.GetWallSprite(_leftBorder);
        _rightBorderObject._sprite.sprite = data.GetWallSprite(_rightBorder);
        foreach (var step in _stepInfos)
        {
            if (step == null)
                continue;
            step._stepSprite.sprite = data.GetStepSprite();
        }
    }

    /// <summary>
    /// Returns the row to an empty state. The barrier is destroyed only when present, because
    /// SetBarriers(null) dereferences the current barrier. Then each step's prop is released.
    /// </summary>
    public void ClearData()
    {
        if(_barrier != null)
        {
            SetBarriers(null);
        }

        foreach (var step in _stepInfos)
        {
            if (step != null)
                step.ClearData();
        }
    }
    /// <summary>
    /// 检查向上的 台阶  只会检测是否可以在本层放置特殊障碍
    /// </summary>
    public bool CheckUpward(int stepNumber, ESceneUpwardCheckType type)
    {

        return _ownModule.CheckUpward(_moduleRowNumber,stepNumber, type);
    }

    /// <summary>
    /// Finds the steps whose _stepNumber is exactly one below and one above the given number,
    /// stored as left and right.
    /// </summary>
    public bool CheckCurRow(int stepNumber, ESceneUpwardCheckType type)
    {
        GL_Scene_Step left = null;
        GL_Scene_Step right = null;
        bool returnValue = true;

        foreach (var step in _stepInfos)
        {
            if(step == null)
            {
                continue;
            }
            int curNum = step._stepNumber - stepNumber;
            if (curNum == 1)
            {
                right = step;
                continue;
            }
            if (curNum == -1)
            {
                left = step;
                continue;
            }
        }

        // For Ban the check fails only when neither neighbour exists. For Spikeweed it never
        // fails, but it flags spikeweeds on neighbouring passage steps as fake.
        if (type == ESceneUpwardCheckType.Ban)
        {
            if (left == null && right == null)
            {
                returnValue = false;
            }
        }
        else if (type == ESceneUpwardCheckType.Spikeweed)
        {
            if (left != null && left._isPassage && left._props != null && left._props is GL_Props_Spikeweed)
            {
                (left._props as GL_Props_Spikeweed).IsFake = true;
            }
            if (right != null && right._isPassage && right._props != null && right._props is GL_Props_Spikeweed)
            {
                (right._props as GL_Props_Spikeweed).IsFake = true;
            }
        }

        return returnValue;
    }

    List<GL_Scene_Step> _stepList = new List<GL_Scene_Step>();
    /// <summary>
    /// 随机返回一个台阶
    /// </summary>
    public GL_Scene_Step GetWithoutPropsStep()
    {
        GL_Scene_Step step = null;

        _stepList = _stepInfos.ToList();
        _stepList.Remove(null);

        do
        {
            int number = UnityEngine.Random.Range(0, _stepList.Count);
            step = _stepList[number];
            _stepList.RemoveAt(number);
        } while (step == null);

        return step;
    }

    /// <summary>
    /// The template barrier decides through IsRefusedRefresh whether this row can take it. If
    /// accepted, a pooled instance is taken from GL_ResourcePool, parented at zero offset under the
    /// row, stored and initialised. It returns null when refused.
    /// </summary>
    public GL_Scene_Barrier RefreshBarrier(GL_Scene_Barrier barrier)
    {
		if(!barrier.IsRefusedRefresh(this))
		{
			barrier = GL_ResourcePool._instance.TakeObject<GL_Scene_Barrier>(barrier);

			GL_Tools.TransformMakeZero(barrier.transform, transform);

			// Assigns directly, so an existing barrier is not marked destroyed; callers can check
			// IsCanRefreshBarrier first.
			_barrier = barrier;

			_barrier.Init_Barrier(this);

			return barrier;
		}

        return null;
    }

    /// <summary>
    /// Only a true argument does anything: it switches an existing barrier to active. False leaves
    /// the state unchanged.
    /// </summary>
    public void ActivateRow(bool set)
    {
        if(_barrier != null && set)
        {
            _barrier.State = EBarrierState.active;
        }
    }

    /// <summary>
    /// Halves the time step for the barrier while the hero's _isBarrierSlowDown is set, so a 0.02
    /// frame advances it by 0.01.
    /// </summary>
    public void DoUpdate(float dt)
    {
        if (_barrier != null)
        {
            if(GL_Character._instance._hero._isBarrierSlowDown)
            {
                _barrier.DoUpdate(dt / 2);
            }
            else
            {
                _barrier.DoUpdate(dt);
            }
        }
    }

    //动态障碍只存在于一层一个
    public void SetBarriers(GL_Scene_Barrier barrier)
    {
        if(barrier != null)
        {
            barrier.State = EBarrierState.destory;
        }
        else
        {
            _barrier.State = EBarrierState.destory;
        }

        _barrier = barrier;

    }

    /// <summary>
    /// 只处理朝向right和left的
    /// </summary>
    /// <returns></returns>
	public GL_Scene_Step CalculateContinuousStep(EDirection dir)
    {
        GL_Scene_Step step = null;

        List<GL_Scene_Step> list = new List<GL_Scene_Step>();

        if (dir == EDirection.Left)
        {
            for (int i = 0; i < _stepInfos.Length - 1; i++)
            {
                if (_stepInfos[i] != null)
                {
                    if (_stepInfos[i + 1] != null)
                    {
                        list.Add(_stepInfos[i]);
                    }
                }
            }

            if (list.Count != 0)
            {
                step = list[UnityEngine.Random.Range(0, list.Count)];
            }
        }
        else if (dir == EDirection.Right)
        {
            for (int i = 1; i < _stepInfos.Length; i++)
            {
                if (_stepInfos[i] != null)
                {
                    if (_stepInfos[i - 1] != null)
                    {
                        list.Add(_stepInfos[i]);
                    }
                }
            }

            if (list.Count != 0)
            {
                step = list[UnityEngine.Random.Range(0, list.Count)];
            }
        }

        return step;
    }
}
/// <summary>
/// One standable tile of a row. It holds at most one prop in _props; dead-end steps (_isBan) always
/// regain a spikeweed when initialised.
/// </summary>
public class GL_Scene_Step : MonoBehaviour
{
    [GL_Name("台阶图片")]
    public SpriteRenderer _stepSprite;
    [GL_Name("所属 层")]
    public GL_Scene_Row _ownRow;
    [GL_Name("台阶编号")]
    public int _stepNumber;
    [GL_Name("是否通行")]
    public bool _isPassage;
    [GL_Name("是否死路")]
    public bool _isBan;

    public GL_Scene_Props _props;

    /// <summary>
    /// The old prop is released before the spikeweed is requested, so the step is empty when
    /// GL_Game fills it.
    /// </summary>
    public void Init()
    {
        SetProps(null);

        if (_isBan)
        {
            //创建地刺
            GL_Game._instance.StepRefresh_Specific(this, EPropsType.Spikeweed);
        }
    }

    /// <summary>
    /// Puts any existing prop into the destroy state and stores the new one, which may be null.
    /// </summary>
    public void SetProps(GL_Scene_Props props)
    {
        if (_props != null)
        {
            _props.State = EPropsState.destory;
        }
        _props = props;
    }

    public void DoUpdate()
    {
        
    }

    /// <summary>
    /// Attaches a prop at zero offset under this step and lets it bind itself through Init_Step. An
    /// existing prop is overwritten without being destroyed.
    /// </summary>
    public void RefreshProps(GL_Scene_Props props)
    {
        GL_Tools.TransformMakeZero(props.transform, transform);
        props.Init_Step(this);
        _props = props;
    }

    public bool IsCanRefreshProps
    {
        get
        {
            return _props == null;
        }
    }

    /// <summary>
    /// 道具结算
    /// </summary>
    public void StepSettlement()
    {
        //在属性中进行状态判断 以控制是否销毁资源
        if (_props != null)
        {
            _props.StepSettlement();
            _props = null;
        }

        //向上检查是否能生成障碍地刺
        if(!_isBan && _ownRow != null)
        {
            // The result is discarded; the call is made so that the module check can run for the
            // rows above this step.
            _ownRow.CheckUpward(_stepNumber, ESceneUpwardCheckType.Spikeweed);
        }
    }
    /// <summary>
    /// 清理障碍
    /// </summary>
    public void ClearBarrier()
    {
        //清理场上的 地刺
        if (_props != null && _props._propsType == EPropsType.Spikeweed)
        {
            _props.Resource_Destory();
            _props = null;
        }

        if (_ownRow != null && _ownRow._barrier != null)
        {
            _ownRow._barrier.Resource_Destory();
            _ownRow._barrier = null;
        }
    }

    /// <summary>
    /// Releases the prop through SetProps, so it goes into the destroy state.
    /// </summary>
    public void ClearData()
    {
        SetProps(null);
    }
}
/// <summary>
/// 墙壁随机生成
/// </summary>
public class GL_Scene_Wall : MonoBehaviour
{
    [GL_Name("图片资源")]
    public SpriteRenderer _sprite;

    public void RefreshSprite()
    {

    }

    /// <summary>
    /// 由于层的不确定性 将判断的代码放置碰撞判定时
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Layers are resolved by name on each trigger. Only a hit from the Character layer has an
        // effect: it notifies GL_Character.
        if (collision == null || collision.gameObject == null)
            return;
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            GL_Character._instance.Collider_Wall();
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Bullet"))
        {
            //碰撞到了墙壁的情况
        }
    }
}
#endregion

#region 道具类
/// <summary>
/// Carried bomb. It is hidden on creation and when bagged and shown when idle; activation clears
/// barriers and spikeweeds around the player.
/// </summary>
public class GL_Props_Bomb : GL_Scene_Props
{
    protected override void Init_Self()
    {
        _propsLevel = 0;
        gameObject.SetActive(false);
    }

    public override bool DoUpdate(float dt)
    {
        return true;
    }

    /// <summary>
    /// Covers rows from five below the current row up to but not including current plus count.
    /// Example: current row 20 and count 10 clears rows 15 to 29. Rows that GL_SceneData cannot
    /// find are skipped.
    /// </summary>
    protected override void Activate()
    {
        //清理前后多层的障碍与地刺
        int count = Dz_Data_Props._instance.GetPropValueByLv(EPropsType.Bomb, GL_CoreData._instance.GetItemLevel(EPropsType.Bomb, true));

        //当前所在层
        int curRow = GL_CoreData._instance._curGameData._rowNum;

        for (int i = curRow - 5; i < curRow + count; i++)
        {
            GL_Scene_Row row = GL_SceneData._instance.GetRowByNumber(i);

            if (row == null)
            {
                continue;
            }

            // The barrier's owning row puts it into the destroy state, and the reference is then
            // cleared on this row as well.
            if (row._barrier != null)
            {
                row._barrier._ownRow.SetBarriers(null);
                row._barrier = null;
            }

            foreach (var step in row._stepInfos)
            {
                // Only spikeweeds are removed from steps; other props stay.
                if (step != null && step._props != null && step._props._propsType == EPropsType.Spikeweed)
                {
                    step.SetProps(null);
                }
            }
        }

        Debug.Log("boom!!!       " + count + "层");

        State = EPropsState.destory;
    }

    protected override void Idle()
    {
        gameObject.SetActive(true);
    }

    protected override void InBag()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// Treasure box whose quality is rolled when created. One of three child models is shown to match
/// the rolled quality.
/// </summary>
public class GL_Props_Box : GL_Scene_Props
{
    private EItemQuality _boxType;

    [GL_Name("木箱")]
//木箱 
    public GameObject _woodenBox;
    [GL_Name("银箱")]
//银箱
    public GameObject _silverBox;
    [GL_Name("金箱")]
//金箱
    public GameObject _goldBox;

    protected override void Init_Self()
    {
        _propsLevel = 0;

        // While the first-box flag is set in the character archive, the box is always gold.
        if(GL_CoreData._instance._archivedData_Character._isFirstBox)
        {
            BoxType = EItemQuality.Gold;

        }
        else
        {
            //产生 木 银 金 箱
            int curLayer = this._ownStep._ownRow._realRowNumber / 100;

            List<float> refreshArray = GL_BoxSystem._instance.GetBoxRefreshData(curLayer);
            float reValue = 0;

            for (int i = 0; i < refreshArray.Count; i++)
            {
                reValue += refreshArray[i];
            }

            reValue = UnityEngine.Random.Range(0, reValue);

            for (int i = 0; i < refreshArray.Count; i++)
            {
                if (reValue < refreshArray[i])
                {
                    // Index 3 means no box, so the box destroys itself; indices 0 to 2 are cast
                    // straight to EItemQuality.
                    if (i == 3)
                    {
                        Resource_Destory();
                    }
                    else
                    {
                        BoxType = (EItemQuality)i;
                    }
                    break;
                }
                else
                {
                    reValue -= refreshArray[i];
                }
            }
        }
        
    }

    public override bool DoUpdate(float dt)
    {
        return true;
        
    }


    protected override void Activate()
    {
        /*获取的宝箱数量不会立刻产生奖励，而会积
存到一定数量再产生对应奖励结算界面会显示当局
宝箱开出的奖励信息*/
        GL_CoreData._instance._curGameData.AddBoxNum(this);
        State = EPropsState.destory;

    }

    /// <summary>
    /// The setter shows only the child model for Normal, Silver or Gold. Any other value is stored
    /// without touching the models.
    /// </summary>
    public EItemQuality BoxType
    {
        get { return _boxType; }
        set
        {
            if(value==EItemQuality.Normal)
            {
                _woodenBox.SetActive(true);
                _silverBox.SetActive(false);
                _goldBox.SetActive(false);
            }
            else if(value==EItemQuality.Silver)
            {
                _woodenBox.SetActive(false);
                _silverBox.SetActive(true);
                _goldBox.SetActive(false);
            }
            else if(value == EItemQuality.Gold)
            {
                _woodenBox.SetActive(false);
                _silverBox.SetActive(false);
                _goldBox.SetActive(true);
            }

            _boxType = value;
        }
    }

}

/// <summary>
/// Picking up a cap adds one to the cap count, after which the cap destroys itself.
/// </summary>
public class GL_Props_Cap : GL_Scene_Props
{

    protected override void Init_Self()
    {
        _propsLevel = 0;
    }

    public override bool DoUpdate(float dt)
    {
        return true;

    }


    protected override void Activate()
    {
        //使用count 来代表 护盾
        GL_CoreData._instance._curGameData.ChangeCapNum(1);
         
        State = EPropsState.destory;
    }
}

/// <summary>
/// Collectible gem. Its payout and model come from the row depth. A magnet can pull it toward a
/// target, and it pays out when it arrives.
/// </summary>
public class GL_Props_Gem : GL_Scene_Props
{
	public float absorted_v0;
	public float absorted_acc;
	/// <summary>
	/// Keeps absorted_v0 across reuse; Init_Self restores it whenever a value has been saved.
	/// </summary>
	float _saveV0;

	Transform _targetTrans;
	bool isAbsorted;

	[Header("吸取时间")]
	public AnimationCurve _absortedCurve;
	float _absortedTime;

	public Transform ui_point;
    int _value;
    int _price;

    Vector3 _bornPos;
     float _timer;

    float _dis;//保存距离

    /// <summary>
    /// Starts the pull toward targetTrans. The pull duration is the curve value at the distance
    /// from the spawn point to the target, times 3, so gems that spawned farther away can get a
    /// different duration.
    /// </summary>
    public void BeAbsorted(Transform targetTrans)
	{
		_targetTrans = targetTrans;
		isAbsorted = true;

        _dis = Vector3.Distance( targetTrans.position, _bornPos);//目标到起点的距离为百分百
        _absortedTime = _absortedCurve.Evaluate(_dis)*3;//随着距离进行变化

		_saveV0 = absorted_v0;
	}

    protected override void Init_Self()
    {
        _propsLevel = 0;
        if (GL_Game._instance.GameMode != EGameMode.Gold)
        {
            // Outside gold mode the payout rises by 1 every 50 real rows, and the model index
            // cycles 1 to 7 with 0 mapped to 7. Example: row 100 gives price 3 and model 3; row
            // 300 gives price 7 and model 7. Gold mode pays 5 and shows model 0.
            _price = _ownStep._ownRow._realRowNumber / 50 + 1;

            _value = (_price) % 7;
            if (_value == 0)
            {
                _value = 7;
            }

            ViewChange(_value);
        }
        else
        {
            _price = 5;
            ViewChange(0);
        }

        if (_saveV0 != 0)
        {
            absorted_v0 = _saveV0;
        }

        isAbsorted = false;

        // The spawn position is recorded here because BeAbsorted measures from it.
        _bornPos = transform.position;
    }

	/// <summary>
	/// Returns false when no pull is active. While pulling, it returns true and ends the pull once
	/// the time runs out or the gem is within 0.1 units. Ending the pull resets the timer and
	/// switches to the activate state.
	/// </summary>
	public override bool DoUpdate(float dt)
	{
		if (isAbsorted)
		{
			if (_timer > _absortedTime || Vector3.Distance(transform.position, _targetTrans.position)<0.1f)
			{
				_timer = 0;
				isAbsorted = false;
                State = EPropsState.activate;
				return true;
			}
            _timer += dt;

            // Each frame the gem moves a fraction of the remaining distance, and the fraction
            // grows as elapsed time over total time. Halfway through, a frame covers half of what
            // is left; so the approach speeds up and reaches the target by the end.
            Vector3 dirVec = Mathf.Lerp(0, Vector3.Distance(transform.position, _targetTrans.position), _timer / _absortedTime) * Vector3.Normalize(_targetTrans.position - transform.position);

            transform.position += dirVec;
        }
        else
        {
			return false;
		}

        return true;
	}

    protected override void Activate()
    {
        //通知更新金币数量，有金币就需要更新

        if(GL_Character._instance._hero._isGoldDouble)
        {
            // Triples the payout while the hero's _isGoldDouble is set. Init_Self recomputes
            // _price, so a reused gem does not keep the tripled value.
            _price *= 3;
        }

        GL_CoreData._instance._curGameData.ChangeMoneyNum(_price);

        //UI――播放获得宝石动画
        GL_GameEvent._instance.SendEvent(EEventID.UI_GetGem, new EventParam<int, Vector3>(_price, transform.position));

        GL_Game._instance.PlayAudio(EAudioType.Coin);

        State = EPropsState.destory;
    }

	/// <summary>
	/// Activates only the child of the "motor" object at childIndex and deactivates the rest.
	/// Without a "motor" child, nothing changes.
	/// </summary>
	void ViewChange (int childIndex)
	{
		Transform trans = transform.Find("motor");

		if (trans != null)
		{
			for (int i = 0; i < trans.childCount; i++)
			{
				Transform child = trans.GetChild(i);

				if (child != null)
				{
                    if (i == childIndex)
                    {
                        child.gameObject.SetActive(true); ;
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
				}
			}
		}
	}
}

/// <summary>
/// Gem bag. When activated it fills the rows above the player with first-level gems and plays the
/// bag effect at each gem.
/// </summary>
public class GL_Props_GenBag : GL_Scene_Props
{
    protected override void Init_Self()
    {
        _propsLevel = 0;
        gameObject.SetActive(false);
    }

    public override bool DoUpdate(float dt)
    {
        return true;

    }

    protected override void Activate()
    {
        //刷新它后面x层的宝石全部变成一级
        int number = GL_CoreData._instance.GetItemLevel(EPropsType.GemBag, true);

        int count = Dz_Data_Props._instance.GetPropValueByLv(EPropsType.GemBag, number);

        //当前所在层
        int curRow = GL_CoreData._instance._curGameData._rowNum;

        //+1是因为不算当前层
        //原有宝石保持不变，只播放转化特效
        for (int i = curRow + 1; i < curRow + count + 1; i++)
        {
            GL_Scene_Row row = GL_SceneData._instance.GetRowByNumber(i);

            if(row == null || row._stepInfos == null)
            {
                continue;
            }

            foreach (var step in row._stepInfos)
            {
                if(step != null)
                {
                    //先判断是否有道具没有底刺
                    //生成一级宝石
                    if (step._props == null)
                    {
                        // StepRefresh_Specific is relied on to fill step._props, because the
                        // effect is then placed at that prop's position.
                        GL_Game._instance.StepRefresh_Specific(step, EPropsType.Gem);

                        GL_Effect _effect = GL_Character._instance._genBagEffect;
                        if (_effect != null)
                        {
                            Gl_EffectManager._instance.PlayEffect(_effect, null, step._props.transform.position);
                        }

                    }
                    else if (step._props._propsType == EPropsType.Spikeweed)
                    {
                        // A spikeweed is released first so the step is empty for the new gem.
                        step.SetProps(null);

                        GL_Game._instance.StepRefresh_Specific(step, EPropsType.Gem);

                        GL_Effect _effect = GL_Character._instance._genBagEffect;
                        if (_effect != null)
                        {
                            Gl_EffectManager._instance.PlayEffect(_effect, null, step._props.transform.position);
                        }
                    }
                    else if (step._props._propsType == EPropsType.Gem)
                    {
                        //播放 转化的特效
                        GL_Effect _effect = GL_Character._instance._genBagEffect;
                        if (_effect != null)
                        {
                            Gl_EffectManager._instance.PlayEffect(_effect, null, step._props.transform.position);
                        }
                    }
                }
            }
        }

        State = EPropsState.destory;
    }

    protected override void Idle()
    {
        gameObject.SetActive(true);
    }

}

/// <summary>
/// Timed magnet. Activation pulls gems from nearby rows toward the character, and while active it
/// also pulls gems from the rows ahead on each row change, until _actTime runs out or the effect is
/// ended early.
/// </summary>
public class GL_Props_Magnet : GL_Scene_Props
{
    bool isUpdate;
    int _actTime;

    float _timer;

    protected override void Init_Self()
    {
        _propsLevel = 0;
        gameObject.SetActive(false);
        isUpdate = true;

    }

    //特殊情况的销毁：例如玩家已经处于升空，并对下一层刚刷新出来的磁铁进行刷新的时候(磁铁在生命周期中会将本身挂到 主角下。对主角下的道具进行刷新时会出错）
    public override void Resource_Destory()
    {
        GL_GameEvent._instance.UnregisterEvent(EEventID.Playing_RowNum, JudgeLayersChange);

        base.Resource_Destory();
    }

    /// <summary>
    /// Counts elapsed time while active, goes to the destroy state once it reaches _actTime, and
    /// returns whether the magnet is still running.
    /// </summary>
    public override bool DoUpdate(float dt)
    {
        if (isUpdate)
        {
            if (_timer >= _actTime)
            {
                isUpdate = false;
                State = EPropsState.destory;
            }
            _timer += dt;
        }

        return isUpdate;
    }

    protected override void Activate()
    {
        /*吸引身侧4层以内地刺道具寻魔值，到一定范围则重新布置所吸引地刺层数
范围内宝石到磁铁所在台阶时，放回为宝石*/
        _actTime = Dz_Data_Props._instance.GetPropValueByLv(EPropsType.Magnet, _propsLevel);

        int curLayer = GL_CoreData._instance._curGameData._rowNum;

        // Scans from two rows below the current one, never below row 2, up to three rows above.
        // Example: at row 10 this covers rows 8 to 13; at row 3 it covers rows 2 to 6.
        int begin = curLayer - 2;
        if (begin < 2)
        {
            begin = 2;
        }

        for (int i = begin; i < curLayer + 4; i++)
        {
            GL_Scene_Row row = GL_SceneData._instance.GetRowByNumber(i);

            if (row == null || row._stepInfos == null)
            {
                continue;
            }

            foreach (var step in row._stepInfos)
            {
                if (step != null)
                {
                    GL_Props_Gem gem = step._props as GL_Props_Gem;
                    if (gem != null)
                    {
                        // A pulled gem is handed to the character's effect list, detached from its
                        // step's transform and removed from the step without being destroyed,
                        // because the gem still has to fly to the character and pay out.
                        GL_Character._instance.Props_AddEffectList(gem);

                        gem.BeAbsorted(GL_Character._instance.transform);

                        gem.transform.parent = null;

                        step._props = null;
                    }

                }
            }
        }

        // The magnet's timer and event subscription start only when the character accepts it into
        // its effect list; the magnet is hidden in either case.
        bool state = GL_Character._instance.Props_AddEffectList(this);
        if (state)
        {
            isUpdate = true;
            _timer = 0;

            //增加等级提升触发器
            GL_GameEvent._instance.RegisterEvent(EEventID.Playing_RowNum, JudgeLayersChange);
        }

        gameObject.SetActive(false);
    }

    protected override void Idle()
    {
        gameObject.SetActive(true);
    }

    protected override void InBag()
    {
        gameObject.SetActive(false);
    }

    public void JudgeLayersChange(EventParam eventParam)
    {
        int number = (eventParam as EventParam<int>)._param;

        //层数变化时 吸取上方3层内的宝石
        int curLayer = GL_CoreData._instance._curGameData._rowNum;

        // Scans the three rows above the current one, using the row number from GL_CoreData rather
        // than the event parameter.
        for (int i = curLayer + 1; i < curLayer + 4; i++)
        {
            GL_Scene_Row row = GL_SceneData._instance.GetRowByNumber(i);

            if (row == null || row._stepInfos == null)
            {
                continue;
            }

            foreach (var step in row._stepInfos)
            {
                if (step != null)
                {
                    GL_Props_Gem gem = step._props as GL_Props_Gem;
                    if (gem != null)
                    {
                        GL_Character._instance.Props_AddEffectList(gem);

                        gem.BeAbsorted(GL_Character._instance.transform);

                        gem.transform.parent = null;

                        step._props = null;
                    }
                }
            }
        }
    }

    //提前结束
    public override void StopcContinueEffect()
    {
        EarlyEnd();
    }

    public void EarlyEnd()
    {
        State = EPropsState.destory;
    }

    /// <summary>
    /// Returns the remaining seconds, or -1 when the timer has not started or has expired. Example:
    /// _actTime 10 and _timer 3.5 give 6.5.
    /// </summary>
    public override float ReturnContinueEffectTime()
    {
        if (_timer <= 0 || _timer >= _actTime)
            return -1;

        return _actTime - _timer;
    }
}
#endregion

#endregion
