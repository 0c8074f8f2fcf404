/*
 * An abstract base for row obstacles. Assigning State stores the value and then runs the matching
 * hook: activate, invalidate or break. Subclasses provide setup for a row and may refuse some
 * rows.
 */
using UnityEngine;


/// <summary>
/// 层上的障碍物
/// </summary>
public abstract class GL_Scene_Barrier : GL_ObjectBase {

    // 特效
    [GL_Name("特效")]
    public GL_Effect _effect;

    // 当前所属层
    public GL_Scene_Row _ownRow;

    /// <summary>
    /// World distance per border step. Subclasses multiply it by a row's border counts to find
    /// where the inner wall sits.
    /// </summary>
    protected readonly float _wallOffset = 3f;

    // 状态
    private EBarrierState _state;
    public EBarrierType _barrierType;
    public EBarrierState State {
        get { return _state; }
        // The setter does not compare with the current value, so assigning the same state again
        // runs its hook again. Any value without a case is only stored.
        set {
            _state = value;
            switch (value) {
                case EBarrierState.active:
                    OnActivate(); 
                    return;
                case EBarrierState.unActive:
                    OnInvalid();
                    return;
                case EBarrierState.destory:
                    OnBreak();
                    return;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 状态-激活
    /// </summary>
    public abstract void OnActivate();

    /// <summary>
    /// 状态-失效
    /// </summary>
    public abstract void OnInvalid();

    /// <summary>
    /// 状态-摧毁
    /// </summary>
    public abstract void OnBreak();

    /// <summary>
    /// 初始化障碍物
    /// </summary>
    public abstract bool Init_Barrier(GL_Scene_Row row);

    /// <summary>
    /// 障碍物可否被刷新
    /// </summary>
    public virtual bool IsRefusedRefresh(GL_Scene_Row row) {
        // By default, every row accepts this barrier type.
        return false;
    }
}
