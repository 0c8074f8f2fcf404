/*
 * Forms the abstract base for scene props: a state machine whose State setter runs a hook each
 * time it is assigned, even when the value does not change. Born runs Init_Self and moves on to
 * idle, and idle calls Idle, which activates the resource by default. Activate and destory call
 * the matching hooks, and inBag calls InBag and then destroys the prop. Init_Step attaches the
 * prop to a step and starts this chain. Subclasses supply Init_Self and Activate, and may override
 * the settlement and running-effect queries.
 */
using UnityEngine;

public abstract class GL_Scene_Props : GL_ObjectBase
{
    /// <summary>
    /// Cleared by Resource_Destory, so it is only valid between Init_Step and destruction.
    /// </summary>
    public GL_Scene_Step _ownStep;

    public EPropsType _propsType;
    protected EPropsState _state;
    [HideInInspector]
    public int _propsLevel;
    public EPropsState State
    {
        get => _state;
        set
        {
            _state = value;
            switch (value)
            {
                case EPropsState.born:
                    Init_Self();
                    // Nested assignment inside the setter, so after setting born the stored state
                    // ends as idle.
                    State = EPropsState.idle;
                    break;
                case EPropsState.idle:
                    Idle();
                    break;
                case EPropsState.activate:
                    Activate();
                    break;
                case EPropsState.destory:
                    Destory();
                    break;
                case EPropsState.inBag:
                    {
                        InBag();
                        State = EPropsState.destory;
                    }
                    break;
                default:
                    break;
            }
        }
    }
    private void Awake()
    {
        // Writes the field directly, so Init_Self does not run here; it first runs when Init_Step
        // assigns born.
        _state = EPropsState.born;

    }
    /// <summary>
    /// 初始化自身状态的函数
    /// </summary>
    protected abstract void Init_Self();
    /// <summary>
    /// 激活当前道具的逻辑
    /// </summary>
    protected abstract void Activate();
    /// <summary>
    /// 初始化当前道具上所属的步骤
    /// </summary>
    /// <param name="step"></param>
    public virtual void Init_Step(GL_Scene_Step step)
    {
        _ownStep = step;
        State = EPropsState.born;
    }
    protected virtual void Destory()
    {
        Resource_Destory();
    }
    public override void Resource_Destory()
    {
        base.Resource_Destory();
        _ownStep = null;
    }
    protected virtual void Idle()
    {
        Resource_Activate();
    }
    protected virtual void InBag()
    {

    }
    /// <summary>
    /// 计算当前道具结算逻辑
    /// </summary>
    /// <returns>返回是否继续执行游戏逻辑</returns>
    public virtual bool StepSettlement()
    {
        // Default settlement hands the prop to the character and returns false.
        Mono_Singleton<GL_Character>._instance.StepOnProps(this);
        return false;
    }
    public virtual void StopcContinueEffect()
    {
        return;
    }
    public virtual float ReturnContinueEffectTime()
    {
        // -1 is the default meaning of no timed running effect; smog returns 0 once its effect is
        // over.
        return -1;
    }
}
