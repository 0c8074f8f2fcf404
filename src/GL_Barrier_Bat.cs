/*
 * Places a bat on the step that row.CalculateContinuousStep(EDirection.Left) returns. While
 * active, it moves the bat by the x and y offsets of two curves added to that starting point. Rows
 * without such a step refuse the bat. Touching a Character-layer collider costs one cap, plays the
 * hit effect and clears the row's barrier.
 */
using UnityEngine;

/// <summary>
/// 蝙蝠障碍
/// </summary>
public class GL_Barrier_Bat : GL_Scene_Barrier
{
    [Header("x")]
    public AnimationCurve _xCurve;
    [Header("y")]
    public AnimationCurve _yCurve;

    private float _timer;
    private Transform _motor;

    private GL_Scene_Step _ownStep;

    public Vector3 _initPosition;

    public override bool IsRefusedRefresh(GL_Scene_Row row)
    {
        _ownStep = row.CalculateContinuousStep(EDirection.Left);
        if (_ownStep == null)
            return true;
        return false;
    }

    public override bool Init_Barrier(GL_Scene_Row row)
    {
        _motor = transform;
        _ownRow = row;
        // With a null row nothing is positioned, yet the method still returns true.
        if (row != null)
        {
            GL_Scene_Step step = row.CalculateContinuousStep(EDirection.Left);
            if (step != null)
            {
                transform.position = step.transform.position;
                _initPosition = step.transform.position;
                // The integer overload gives 0 to 11, so bats start at different points on their
                // curves.
                _timer = Random.Range(0, 12);    //init time
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    public override bool DoUpdate(float dt)
    {
        if (State == EBarrierState.active)
        {
            if (_motor != null)
            {
                // The curves are sampled at twice the elapsed time; past the last key, the result
                // follows each curve's wrap mode.
                _timer += dt * 2;
                Vector3 v3 = new Vector3(_xCurve.Evaluate(_timer), _yCurve.Evaluate(_timer), 0);
                _motor.transform.position = _initPosition + v3;
            }
        }

        return true;
    }

    public override void OnActivate()
    {
        gameObject.SetActive(true);
    }

    public override void OnInvalid()
    {
        // Only the timer is reset; the object stays active.
        _timer = 0;
    }

    public override void OnBreak()
    {
        _ownRow = null;
        _timer = 0;
        Resource_Destory();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null || collision.gameObject == null)
            return;
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            bool isNormalLoss = Singleton<GL_CoreData>._instance._curGameData.ChangeCapNum(-1);
            Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(Mono_Singleton<GL_Character>._instance._barrierBoom, null, transform.position);
            if (!isNormalLoss)
                Mono_Singleton<GL_Camera>._instance.TriggerCameraWhiteScreen();
            _ownRow.SetBarriers(null);
        }
    }

}
