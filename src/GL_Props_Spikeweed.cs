/*
 * Drives a spike prop that has two modes. In the real mode, stepping on it destroys the prop and,
 * unless the hero is immune, costs one cap, plays the barrier burst effect and may flash the
 * camera white. In the fake mode it never hurts: setting IsFake to true starts a coroutine that
 * sinks it into the ground and then destroys it.
 */
using System.Collections;
using UnityEngine;

public class GL_Props_Spikeweed : GL_Scene_Props
{
    private bool _isFake;
    public bool IsFake
    {
        get => _isFake;
        // Only a true value starts the sink coroutine; setting false just clears the flag.
        set
        {
            _isFake = value;
            if (IsFake)
            {
                StartCoroutine(Anim_FakeSpikeWeed(0.45f, 5, delegate { State = EPropsState.destory; }));
            }
        }
    }

    protected override void Init_Self()
    {
        _propsLevel = 0;
        if (IsFake)
        {
            // Resets a reused prop to the real mode, and because the value is false this does not
            // start the coroutine.
            IsFake = false;
        }
    }

    public override bool DoUpdate(float dt)
    {
        return true;
    }

    protected override void Activate()
    {
        // A fake spike does nothing when activated; its removal is left to the sink coroutine.
        if (_isFake)
        {
        }
        else
        {
            // Destroyed before the damage check, so the prop is removed whether or not the hero is
            // immune.
            State = EPropsState.destory;
            if (!Mono_Singleton<GL_Character>._instance._hero._isImmunitySpikeweed)
            {
                // The call reports whether the cap loss was normal; a false result adds the white
                // screen flash.
                bool isNormalLoss = GL_CoreData._instance._curGameData.ChangeCapNum(-1);
                Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(Mono_Singleton<GL_Character>._instance._barrierBoom, null, transform.position);
                if (!isNormalLoss)
                {
                    Mono_Singleton<GL_Camera>._instance.TriggerCameraWhiteScreen();
                }
            }
        }
    }
    /// <summary>
    /// Moves down at speed units per second until offset units are covered; with 0.45 and 5 this
    /// takes about 0.09 seconds. The last frame may overshoot slightly, and only then does it run
    /// the callback.
    /// </summary>
    private IEnumerator Anim_FakeSpikeWeed(float offset, float speed, System.Action action = null)
    {

        float dis = 0;
        while (dis < offset)
        {
            dis += Time.deltaTime * speed;
            transform.position -= Vector3.up * Time.deltaTime * speed;
            yield return null;
        }
        if (action != null)
        {
            action();
        }
        yield return null;
    }
    public override bool StepSettlement()
    {
        Mono_Singleton<GL_Character>._instance.StepOnProps(this);
        return false;
    }
    protected override void Destory()
    {
        base.Destory();
    }
}
