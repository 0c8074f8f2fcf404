/*
 * Runs the player character of a ladder-jumping game as a state machine that DoUpdate advances
 * each frame. Prepare slides it along a curve to the start point, Idle waits for a queued
 * direction, Jump moves it along curves to a point 2 units sideways and 3 up, and Stand looks for
 * a step under it, settles that row and then returns to Idle. Falls, walls, magma and barriers go
 * through DeadLogic to Dead, which after a short delay notifies the game object; a revive puts the
 * character back on a step. SetCharacterState is the one place where states change: it runs the
 * entry actions for the new state and resets the shared _timer that every timed state counts up
 * from zero. Picked-up props go into a limited bag, are used at once, or join a list of lasting
 * effects ticked each frame, while a separate countdown tints the sprites during charge
 * invincibility.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init must run before DoUpdate or SetCharacterState, because both use the collider and jump trail
/// that Init sets up.
/// </summary>
public class GL_Character : Mono_Singleton<GL_Character>
{
    [GL_NameAttribute("头像")]
    public SpriteRenderer _headObject;
    [GL_NameAttribute("帽子")]
    public SpriteRenderer _capObject;
    [GL_NameAttribute("呼吸动画")]
    public Animator _characterAnim;

    [Header("")]

    [GL_NameAttribute("死亡特效")]
    public GL_Effect _deadEffect;
    [GL_NameAttribute("毒雾特效")]
    public GL_Effect _toxicSmogEffect;
    [GL_NameAttribute("炸弹特效")]
    public GL_Effect _bombEffect;
    [GL_NameAttribute("帽子特效")]
    public GL_Effect _capEffect;
    [GL_NameAttribute("障碍爆炸")]
    public GL_Effect _barrierBoom;

    [GL_NameAttribute("宝石袋生成特效")]
    public GL_Effect _genBagEffect;
    [GL_NameAttribute("跳跃特效")]
    public GL_Effect_Trail _jumpEffectTemp;
    /// <summary>
    /// The trail template in use, taken from _jumpEffectTemp or loaded by path in
    /// RefreshCharacterSkin; a non-looping template is spawned again on every jump.
    /// </summary>
    private GL_Effect_Trail _jumpEffect; //循环用
    /// <summary>
    /// Instance spawned once and parented to the character when the trail template loops; it is
    /// destroyed when the skin trail is replaced.
    /// </summary>
    private GL_Effect_Trail _jumpEffectLoop;
    [GL_NameAttribute("吸铁石特效!")]
    public GL_Effect_Animator _magnetEffect;
    /// <summary>
    /// Live magnet effect; Props_AddEffectList reuses it while it is active and spawns a new one
    /// otherwise.
    /// </summary>
    private GL_Effect_Animator _magnetEffect_inst;
    [GL_NameAttribute("落地灰尘")]
    public GL_Effect _dustEffect;
    [GL_NameAttribute("火箭升空特效")]
    public GL_Effect _rocketEffect;
    [GL_NameAttribute("宝箱特效")]
    public GL_Effect _boxEffect;
    [GL_NameAttribute("游戏准备时, 位置")]
    public Vector3 _gamePreparePoint = new Vector3(-10, -3, 0);
    [GL_NameAttribute("游戏开始时, 位置")]
    public Vector3 _gameStartPoint = new Vector3(0, -3, 0);
    [GL_NameAttribute("跳跃时间")]
    public float _jumpTime = 0.3f;
    [GL_NameAttribute("站稳时间")]
    public float _standTime = 0.08f;
    [GL_NameAttribute("准备阶段移动曲线")]
    public AnimationCurve _prepareCurve = new AnimationCurve();
    [GL_NameAttribute("旋转曲线")]
    public AnimationCurve _rotateCurve = new AnimationCurve();
    [GL_NameAttribute("移动曲线")]
    public AnimationCurve _moveCurve = new AnimationCurve();
    [GL_NameAttribute("移动速度曲线")]
    public AnimationCurve _moveSpeedCurve = new AnimationCurve();

    [GL_NameAttribute("蓄力无敌颜色变化")]
    public Gradient _chargeInvincibleColor;

    /// <summary>
    /// Props with lasting effects; DoUpdate ticks each one and drops it when its DoUpdate returns
    /// false.
    /// </summary>
    public List<GL_Scene_Props> _continueEffectPropsList = new List<GL_Scene_Props>();
    /// <summary>
    /// Props held for later use; StepOnProps caps the count at the Bag item level.
    /// </summary>
    public List<GL_Scene_Props> _bagList = new List<GL_Scene_Props>();
    //模块
    [HideInInspector]
    public GL_Hero _hero = new GL_Hero();
    //运动参数
    private ECharacterState _characterState;
    /// <summary>
    /// Direction of the current jump, read from input in Idle or at the end of StandLogic.
    /// </summary>
    private EDirection _jumpDir;
    /// <summary>
    /// Shared by every timed state and reset to 0 on each state change.
    /// </summary>
    private float _timer;
    /// <summary>
    /// Start and end of the current Prepare slide or jump.
    /// </summary>
    private Vector2 _startPos;
    private Vector2 _endPos;
    //组件
    private Rigidbody2D _rigidbody;
    private CircleCollider2D _collider;

    //大状态相关
    private GL_Scene_Step _curStep;
    private GL_Scene_Step _beforeStep;
    private GL_Audio _rocketAudio;
    private GL_Effect _rocketEffectObject;

    /// <summary>
    /// Seconds of charge invincibility left; any nonzero value makes DoUpdate run the tint update.
    /// </summary>
    public float _invincibleTimer;
    [HideInInspector]
    private float _chargeInvincibleTime = 8f;

    public ECharacterState CharacterState {
        get { return _characterState; }
    }


    public void Init()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
        _collider = gameObject.GetComponent<CircleCollider2D>();

        if (_jumpEffectTemp != null)
        {
            _jumpEffect = _jumpEffectTemp;
            if (_jumpEffect._isLoop)
            {
                // A looping trail stays attached and plays all the time, so Jump does not spawn
                // one per jump.
                _jumpEffectLoop = Mono_Singleton<Gl_EffectManager>._instance.
                    PlayEffect(_jumpEffect, transform, Vector3.zero) as GL_Effect_Trail;
            }
        }
    }

    public void DoUpdate(float dt, SInputInfo _inputInfo)
    {
        if (_characterState == ECharacterState.Prepare)
        {
            // Prepare has no exit here; it only moves the character. For example, at _timer 0.75
            // the curve is sampled at 0.5.
            float percent = _prepareCurve.Evaluate(_timer / 1.5f);
            transform.position = Vector3.Lerp(_startPos, _endPos, percent);
            _timer += dt;
        }
        else if (_characterState == ECharacterState.Idle)
        {
            // A direction is consumed from the input queue only when one is present, so Idle keeps
            // polling until it is.
            _jumpDir = _inputInfo.GetInput();
            if (_jumpDir != EDirection.None)
            {
                _inputInfo.RemoveInput();
                SetCharacterState(ECharacterState.Jump);
            }
        }
        else if ((_characterState == ECharacterState.Jump))
        {
            // Example: with _jumpTime 0.3 and _timer 0.15 the curve is sampled at 0.5; a value of
            // 0.5 there gives H = 1 unit.
            float H = _moveSpeedCurve.Evaluate(_timer / _jumpTime) * 2;

            float V1 = _moveCurve.Evaluate(H);

            // Flips the offset to the left for left jumps; every other direction counts as right.
            H = _startPos.x + H * ((_jumpDir == EDirection.Left) ? -1 : 1);
            V1 = _startPos.y + V1;

            transform.position = new Vector2(H, V1);

            // A right jump rotates toward negative z and a left jump toward positive z; a curve
            // value of 1 gives a half turn.
            transform.eulerAngles = new Vector3(0, 0, _rotateCurve.Evaluate(_timer / _jumpTime) * (_jumpDir == EDirection.Right ? -1 : 1) * 180);

            _timer += dt;
            // On timeout the pose snaps to the exact end point, which removes any curve drift
            // before Stand probes for a step there.
            if (_timer > _jumpTime)
            {
                transform.eulerAngles = Vector3.zero;
                transform.position = _endPos;
                SetCharacterState(ECharacterState.Stand);
            }
        }
        else if (_characterState == ECharacterState.Stand)
        {
            _timer += dt;
            if (_timer > _standTime)
            {
                SetCharacterState(ECharacterState.Idle);
            }
        }
        else if (_characterState == ECharacterState.Drop)
        {
            // Falls at 15 units per second; after 1 s it dies without the death effect.
            transform.position += Vector3.down * 15f * dt;
            _timer += dt;


            if (_timer > 1)
            {
                Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Death, "Drop");
                DeadLogic(false);
            }
        }
        else if (_characterState == ECharacterState.Dead)
        {
            // Once _timer passes 0.2 s the game is notified; the state itself is not changed here.
            _timer += dt;
            if (_timer > 0.2f)
            {
                Mono_Singleton<GL_Game>._instance.CharacterDead();
            }
        }
        else if (_characterState == ECharacterState.TimeOut)
        {
            // TimeOut is entered only through SetCharacterState; settlement starts once 2 s have
            // passed.
            _timer += dt;
            if (_timer > 2f)
            {
                Mono_Singleton<GL_Game>._instance.StartSettlement();
            }
        }

        // Iterates backwards so that RemoveAt does not skip the next element.
        for (int i = _continueEffectPropsList.Count - 1; i >= 0; i--)
        {
            if (!_continueEffectPropsList[i].DoUpdate(dt))
            {
                _continueEffectPropsList.RemoveAt(i);
            }
        }

        if (_hero != null)
        {
            _hero.DoUpdate(dt);
        }

        // A negative timer is caught inside ChargeInvincibleUpdate, which resets it to 0 and so
        // ends these calls.
        if (_invincibleTimer != 0)
        {
            ChargeInvincibleUpdate(dt);
        }
    }

    /// <summary>
    /// Places the character back on a step after death. Stand entry later adds 1 to the row count,
    /// so -1 keeps the row unchanged on the current step, while -2 nets one row lower on the
    /// previous step when the current step has _isBan set.
    /// </summary>
    public void CharacgerReviveSucceed()
    {
        // Dead deactivated the object, so it must be active again before its position and state
        // are restored.
        gameObject.SetActive(true);
        var pos = Vector3.zero;
        if (!_curStep._isBan)
        {
            _curStep.ClearBarrier();
            pos = _curStep.transform.position;
            Singleton<GL_CoreData>._instance._curGameData.ChangeRowNum(-1);
        }
        else
        {
            _beforeStep.ClearBarrier();
            pos = _beforeStep.transform.position;
            Singleton<GL_CoreData>._instance._curGameData.ChangeRowNum(-2);
        }
        transform.position = pos;
        transform.eulerAngles = Vector3.zero;

        // State is Dead here, so Stand entry does run; isSpecial routes StandLogic to the special
        // weather and row refresh.
        SetCharacterState(ECharacterState.Stand, true);
        Mono_Singleton<GL_Camera>._instance.RefreshFollow(EGameState.BeforeGame);
        Mono_Singleton<Dz_Scene_Ocean>._instance.Init();
    }

    /// <summary>
    /// 踩在梯子上的逻辑
    /// </summary>
    private void StandLogic(bool isSpecial = false)
    {
        // The overlap probe uses the collider radius at the landing point on the step layer; no
        // step found means Drop.
        transform.eulerAngles = Vector3.zero;
        //射线检测此处是否能对应梯子的碰撞体, 若能, 则此梯子有效
        Collider2D curCollider = Physics2D.OverlapCircle(transform.position, _collider.radius, GL_ConstData.LayerMask_Step);
        //变化步骤对象 需变化行数
        GL_Scene_Step newStep = null;
        if (curCollider != null)
        {
            newStep = curCollider.gameObject.GetComponent<GL_Scene_Step>();
        }

        //找到了需站立的梯子
        if (newStep != null)
        {
            _beforeStep = _curStep;
            _curStep = newStep;
            // Each successful landing counts as one row.
            Singleton<GL_CoreData>._instance._curGameData.ChangeRowNum(1);

            //切换天气
            if (isSpecial)
            {
                Mono_Singleton<GL_WeatherControl>._instance.RefreshWeather_Special(Singleton<GL_CoreData>._instance._curGameData._rowNum);
            }
            else
            {
                Mono_Singleton<GL_WeatherControl>._instance.RefreshWeather(Singleton<GL_CoreData>._instance._curGameData._rowNum);
            }

            //准备下一行数据
            Singleton<GL_SceneData>._instance.RefreshActivateRow(isSpecial);

            //执行本级结算 数据计算, UI表现, 红包UI,
            newStep.StepSettlement();

            //表现 灰尘
            Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_dustEffect, null, transform.position);
            //暂时使用呼吸动画代替 Breath_Succeed
            _characterAnim.Play("Breath", 0, 0.25f);

            //特殊的楼层数目处理 10, 20, 30, 40
            int rowNumber = Singleton<GL_CoreData>._instance._curGameData._rowNum;
            // On every tenth row (10, 20, 30 and so on) that row's number tip is shown.
            if (rowNumber % 10 == 0)
            {
                var r = Singleton<GL_SceneData>._instance.GetRowByNumber(rowNumber);

                Mono_Singleton<GL_Scene_Refresh>._instance.SetRowNumActive(r._numTip);
            }


            //各区域地标检验
            //遍历所有已经激活的标识, 找到符合当前位置的, 则激活
            List<Dz_RankTip> tips = Singleton<GL_SceneData>._instance._rankTipsDic;
            // Only the first tip that matches the row is activated.
            for (int tIndex = 0; tIndex < tips.Count; tIndex++)
            {
                if (tips[tIndex].IsThisRow(rowNumber))
                {
                    tips[tIndex].SetActive();
                    break;
                }
            }

            // State is already Stand here, so this is skipped only if a call above switched to
            // Invincible. Buffered input starts the next jump at once without waiting _standTime,
            // and the outer SetCharacterState then resets _timer to 0, which is also the start of
            // the jump.
            if (_characterState != ECharacterState.Invincible)
            {
                /*新的, 在最后进行一次跳跃检查, 已经是Idle了, 还继续按的方向箭头*/
                _jumpDir = Mono_Singleton<GL_Game>._instance._input._inputInfo.GetInput();
                if (_jumpDir != EDirection.None)
                {
                    Mono_Singleton<GL_Game>._instance._input._inputInfo.RemoveInput();
                    SetCharacterState(ECharacterState.Jump);
                }
            }
        }
        else
        {
            //掉落
            SetCharacterState(ECharacterState.Drop);
        }
    }

    /// <summary>
    /// Every pickup is counted first. A Bomb or Magnet goes into the bag while the bag level
    /// exceeds its count, for example level 2 with one held; anything else is used at once.
    /// </summary>
    public void StepOnProps(GL_Scene_Props props)
    {
        if (props == null)
        {
            return;
        }
        Singleton<GL_CoreData>._instance._curGameData.GainProps(props._propsType);
        int level = Singleton<GL_CoreData>._instance.GetItemLevel(EPropsType.Bag, true);
        if (level > _bagList.Count)
        {
            if (props._propsType == EPropsType.Bomb || props._propsType == EPropsType.Magnet)
            {
                _bagList.Add(props);

                Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.Playing_AddBag, null, false);
                props.State = EPropsState.inBag;
                return;
            }
        }
        PropsRelease(props);
    }

    /// <summary>
    /// 立刻使用道具
    /// </summary>
    /// <param name="props"></param>
    public void PropsRelease(GL_Scene_Props props)
    {
        // Only ToxicSmog, Bomb and Box play an effect here; other types only change state.
        props.State = EPropsState.activate;
        if (props._propsType == EPropsType.ToxicSmog)
        {
            Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_toxicSmogEffect, null, transform.position);
        }
        else if (props._propsType == EPropsType.Bomb)
        {
            PlayBombEffect();
        }
        else if (props._propsType == EPropsType.Box)
        {
            Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_boxEffect, null, transform.position);
        }
    }

    /// <summary>
    /// Ends the rocket audio and effect without clearing input or ending invincibility, unlike
    /// TriggerRocket(false).
    /// </summary>
    public void StopBlast()
    {
        if (_rocketAudio != null)
        {
            _rocketAudio.Resource_Destory();
            _rocketAudio = null;
            _rocketEffectObject.Resource_Destory();
        }
    }

    public void PlayBombEffect()
    {
        Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_bombEffect, null, transform.position);
    }

    /// <summary>
    /// An index out of range is ignored; later items move down one place after removal.
    /// </summary>
    public void UseBagProps(int index = 0)
    {
        if (_bagList.Count > index)
        {
            _bagList[index].State = EPropsState.activate;
            if (_bagList[index]._propsType == EPropsType.Bomb)
            {
                PlayBombEffect();
            }
            _bagList.RemoveAt(index);
        }
    }

    /// <summary>
    /// 碰撞处理
    /// 撞到墙, 死
    /// </summary>
    public void Collider_Wall()
    {
        // Walls are ignored during Prepare and Invincible.
        if (_characterState == ECharacterState.Prepare || _characterState == ECharacterState.Invincible)
        {
            return;
        }

        Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Death, "Drop");
        DeadLogic();
    }

    /// <summary>
    /// 碰撞处理
    /// 撞到岩浆
    /// </summary>
    public void Collider_Magma()
    {
        // The logged cause is Drop if the character was already falling.
        if (CharacterState != ECharacterState.Drop)
        {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Death, "Magma");
        }
        else
        {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Death, "Drop");
        }
        DeadLogic();
    }

    /// <summary>
    /// 碰撞处理
    /// 撞到障碍
    /// </summary>
    public void Collider_Barrier()
    {
        if (CharacterState != ECharacterState.Drop)
        {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Death, "Barrier");
        }
        else
        {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Death, "Drop");
        }

        DeadLogic();
    }

    /// <summary>
    /// 死亡开始相关处理
    /// </summary>
    private void DeadLogic(bool isEffect = true)
    {
        // Repeated hits while Dead are ignored, and Prepare and Invincible make the character
        // immune.
        if (_characterState == ECharacterState.Dead)
        {
            return;
        }

        if (_characterState == ECharacterState.Prepare || _characterState == ECharacterState.Invincible)
        {
            return;
        }

        // Falls pass false, so no death effect is played.
        if (isEffect)
        {
            Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_deadEffect, null, transform.position);
        }

        //镜头进行拉远处理
        Mono_Singleton<GL_Camera>._instance.TriggerCameraZoomRemain(1f);

        SetCharacterState(ECharacterState.Dead);
    }

    /// <summary>
    /// 火箭逻辑
    /// </summary>
    /// <param name="set"></param>
    public void TriggerRocket(bool set)
    {
        // Passing true starts the rocket audio and effect on the character and grants
        // invincibility; passing false destroys them, clears input and lands through Stand. It
        // expects an earlier true call, since it uses the stored audio and effect.
        Mono_Singleton<GL_Camera>._instance.TriggerCameraConstantShake(set);

        if (set)
        {
            _rocketAudio = Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.BlastOff);
            _rocketEffectObject = Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_rocketEffect, transform, Vector3.zero);
        }
        else
        {
            _rocketAudio.Resource_Destory();
            _rocketAudio = null;
            _rocketEffectObject.Resource_Destory();

            Mono_Singleton<GL_Game>._instance.ClearInput();
        }

        CharacterInvincible(set);
    }


    /// <summary>
    /// 触发 User_角色进入无敌状态
    /// </summary>
    /// <param name="set"></param>
    private void CharacterInvincible(bool set)
    {
        if (set)
        {
            SetCharacterState(ECharacterState.Invincible);
        }
        else
        {
            SetCharacterState(ECharacterState.Stand, true);
        }
        // The collider stays off while invincible, so nothing collides; it is re-enabled after
        // Stand entry has already probed for a step.
        _collider.enabled = !set;
    }


    /// <summary>
    /// 切换角色运动状态
    /// </summary>
    /// <param name="value"></param>
    public void SetCharacterState(ECharacterState value, bool isSpecial = false)
    {
        // Setting the current state again does nothing, and the timer is not reset.
        if (value != _characterState)
        {
            _characterState = value;
            switch (value)
            {
                case ECharacterState.Prepare:
                    // Resets position, rotation, prop lists, row data, the magnet effect and the
                    // weather for a new run.
                    gameObject.SetActive(true);
                    _collider.enabled = true;
                    transform.position = _gamePreparePoint;
                    _startPos = _gamePreparePoint;
                    transform.localEulerAngles = Vector3.zero;
                    _endPos = _gameStartPoint;

                    //火箭结束听掉, 先杀死道具特效, 再关闭天气特效
                    foreach (var item in _continueEffectPropsList)
                    {
                        item.Resource_Destory();
                    }
                    _continueEffectPropsList.Clear();
                    _bagList.Clear();

                    //刷新行数逻辑
                    Singleton<GL_SceneData>._instance.RefreshActivateRow(true);

                    //关闭吸铁石特效
                    Mono_Singleton<Gl_EffectManager>._instance.RemoveEffect(_magnetEffect_inst);

                    //准备阶段, 重设楼层数目为0
                    Mono_Singleton<GL_WeatherControl>._instance.RefreshWeather(0);
                    break;
                case ECharacterState.Idle:
                    {
                        break;
                    }
                case ECharacterState.Jump:
                    Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Jump);
                    // The jump lands 2 units sideways and 3 units up from its start.
                    _startPos = transform.position;
                    //` X轴上进行左右的移动
                    _endPos.x = _startPos.x + 2 * (_jumpDir == EDirection.Right ? 1 : -1);
                    //` Y轴上进行3个单位的移动
                    _endPos.y = _startPos.y + 3;

                    // A non-looping trail is spawned fresh for each jump.
                    if (!_jumpEffect._isLoop)
                    {
                        Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_jumpEffect, transform, Vector3.zero);
                    }
                    //hero step
                    _hero.JumpStep();
                    break;
                case ECharacterState.Stand:
                    // isSpecial is passed through to weather and row handling.
                    StandLogic(isSpecial);
                    break;
                case ECharacterState.Drop:
                    Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Fall);
                    // The camera stops following for the whole fall.
                    Mono_Singleton<GL_Camera>._instance.StopFollow();
                    break;
                case ECharacterState.Dead:
                    {
                        //死亡相关效果触发
                        Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Failure);
                        Mono_Singleton<Dz_ScreenShot>._instance.TakeDeathMomentScreenShot();
                        // Deactivated until CharacgerReviveSucceed activates it again.
                        gameObject.SetActive(false);
                    }
                    break;
                case ECharacterState.TimeOut:
                    break;
            }
            // Reset after the entry actions, so a nested change made during entry, such as Stand
            // into Jump, still starts at 0.
            _timer = 0;
        }
    }

    #region Skin

    /// <summary>
    /// The trail is replaced from a Resources path only when no template was set in the inspector;
    /// a null cap keeps the current sprite.
    /// </summary>
    public void RefreshCharacterSkin(Sprite cap, string pathTrail)
    {
        if (cap != null)
        {
            _capObject.sprite = cap;
        }

        if (_jumpEffectTemp == null)
        {
            if (!string.IsNullOrEmpty(pathTrail))
            {
                if (_jumpEffectLoop != null)
                {
                    _jumpEffectLoop.Resource_Destory();
                }

                _jumpEffect = Resources.Load<GL_Effect_Trail>(pathTrail);
                if (_jumpEffect._isLoop)
                {
                    _jumpEffectLoop = Mono_Singleton<Gl_EffectManager>._instance.
                        PlayEffect(_jumpEffect, transform, Vector3.zero) as GL_Effect_Trail;
                }
            }
        }
    }

    /// <summary>
    /// The skin id is cast straight to EHeroType.
    /// </summary>
    public void RefreshHero(SSkinHeroData data)
    {
        if (data != null)
        {
            _headObject.sprite = data._sprite;
            if (_hero != null)
            {
                _hero.RehreshHero((EHeroType)data._id);
            }
        }
    }

    public void RefreshCapState(int num)
    {
        // The cap is hidden when num is 0.
        _capObject.gameObject.SetActive(num != 0);
    }
    #endregion

    #region Props

    /// <summary>
    /// A magnet is rejected (false) when a held magnet has level 1; otherwise any held magnet ends
    /// early and the effect timer restarts. A new magnet effect is spawned when none is active.
    /// Every prop that is not rejected is added and gives true.
    /// </summary>
    public bool Props_AddEffectList(GL_Scene_Props props)
    {
        if (props._propsType == EPropsType.Magnet)
        {
            for (int i = 0; i < _continueEffectPropsList.Count; i++)
            {
                if (_continueEffectPropsList[i]._propsType == EPropsType.Magnet)
                {
                    var mag = _continueEffectPropsList[i] as GL_Props_Magnet;
                    if (mag._propsLevel == 1)
                    {
                        return false;
                    }

                    if (mag != null)
                    {
                        //已拾取过吸铁石 道具提前结束
                        mag.EarlyEnd();

                        //刷新特效持续时间
                        if (_magnetEffect_inst != null)
                        {
                            _magnetEffect_inst.ResetUpdateTime();
                        }
                    }
                    else
                    {
                        //还不允许出现这样的情况
                    }
                }
            }

            //创建开启吸引特效
            if (_magnetEffect_inst == null || !_magnetEffect_inst._isActivate)
            {
                _magnetEffect_inst = Mono_Singleton<Gl_EffectManager>._instance.
                    PlayEffectAnimator(_magnetEffect, transform, transform.position, EDirection.Right);

                // The effect lifetime comes from the prop data for the picked-up magnet's level.
                _magnetEffect_inst._life = Mono_Singleton<Dz_Data_Props>._instance.
                    GetPropValueByLv(EPropsType.Magnet, props._propsLevel);

                _magnetEffect_inst.ResetUpdateTime();
            }
        }

        _continueEffectPropsList.Add(props);

        return true;
    }

    /// <summary>
    /// Returns the time of the first prop of that type in the list, or -1 when there is none.
    /// </summary>
    public float Props_ReturnEffectTime(EPropsType type)
    {
        for (int i = 0; i < _continueEffectPropsList.Count; i++)
        {
            GL_Scene_Props props = _continueEffectPropsList[i];
            float tempTime = props.ReturnContinueEffectTime();

            if (type == props._propsType)
            {
                return tempTime;
            }
        }

        return -1;
    }

    #endregion


    #region 蓄力无敌

    public void TriggerChargeInvincible()
    {
        _invincibleTimer = _chargeInvincibleTime;
    }

    /// <summary>
    /// Once the countdown has gone below 0 the colours are restored and the timer is cleared.
    /// </summary>
    private void ChargeInvincibleUpdate(float dt)
    {
        if (_invincibleTimer < 0)
        {
            RefreshSkinColor();
            return;
        }

        _invincibleTimer -= dt;

        float time = 0.7f;
        // Example: at Time.time 1.0 PingPong gives 0.4, so the gradient is sampled at about 0.571.
        float curTime = Mathf.PingPong(Time.time, time);
        Color color = _chargeInvincibleColor.Evaluate(curTime / time);

        _headObject.color = color;
        _capObject.color = color;
    }

    public void RefreshSkinColor()
    {
        // Zeroing the timer stops DoUpdate from calling the tint update.
        _invincibleTimer = 0;
        _headObject.color = Color.white;
        _capObject.color = Color.white;
    }
    #endregion
}
