/*
 * Moves a dragon back and forth along x between two limits set inside the row's border walls,
 * reversing at each limit, while its view child spins. Its speed is _curve, sampled on how far the
 * dragon has travelled toward the current end point, times _speedRatio. Rows whose two border
 * counts add up to 4 or more refuse it. Touching a Character-layer collider costs one cap, plays
 * the hit effect and clears the row's barrier.
 */
using UnityEngine;

/// <summary>
/// 飞龙障碍
/// </summary>
public class GL_Barrier_Dragon : GL_Scene_Barrier
{
    [Header("x-0到1的距离比，y速度")]
    public AnimationCurve _curve;
    [Header("旋转速度")]
    public float _rotateSpeed = 15;
    [Header("速度系数")]
    public float _speedRatio = 5;
    [Header("自身偏移")]
    public float _selfOffset = 0;

    private Vector3 _left;
    private Vector3 _right;
    private EDirection _dir = EDirection.Right;
    private GL_Scene_Row _row;
    private float _dis;
    private Transform _view;
    private Vector3 _rotateDir = Vector3.forward;
    private float _timer;
    private int _moveDir = 1;
    private Vector3 _endPos;

    public override bool IsRefusedRefresh(GL_Scene_Row row)
    {
        //场景上最多容纳4个
        int num = row._leftBorder + row._rightBorder;
        // For example, 2 left and 2 right border slots give 4, so the dragon is refused.
        if (num >= 4)
            return true;
        return false;
    }

    public override bool Init_Barrier(GL_Scene_Row row)
    {
        _ownRow = row;

        if (row == null || row._leftBorderObject == null || row._rightBorderObject == null)
            return false;

        // Each limit sits half a slot past the filled border slots and is pulled further inward by
        // _selfOffset.
        _left = row._leftBorderObject.transform.position + Vector3.right * ((row._leftBorder * _wallOffset) + _wallOffset / 2f + _selfOffset);
        _right = row._rightBorderObject.transform.position - Vector3.right * ((row._rightBorder * _wallOffset) + _wallOffset / 2f + _selfOffset);
        _dis = Vector3.Distance(_right, _left);

        float x = Random.Range(_left.x, _right.x);

        transform.position = new Vector3(x, _left.y, _left.z);

        //random _dir
        int ran = Random.Range(0, 2);
        bool isRight = ran == 0 ? true : false;

        // The spin direction is chosen once here and kept after every bounce.
        _rotateDir = isRight ? Vector3.forward : Vector3.back;
        _moveDir = isRight ? 1 : -1;
        _endPos = isRight ? _right : _left;

        _view = SUIFW.UnityHelper.FindTheChildNode(gameObject, "view");

        _timer = 0;
        _row = row;

        return true;
    }

    public override bool DoUpdate(float dt)
    {
        if (State == EBarrierState.active)
        {
            _timer += dt;
            //旋转
            if (_view != null)
                _view.Rotate(_rotateDir, dt * _rotateSpeed);

            float dis = Vector3.Distance(transform.position, _endPos);
            // Progress runs from 0 at the far limit to 1 at _endPos. For example, _dis 6 with 4.5
            // units still to go gives 0.25, and the curve value there times _speedRatio is the
            // speed.
            float speed = _curve.Evaluate((_dis - dis) / _dis) * _speedRatio;
            float nextPos = transform.position.x + dt * speed * _moveDir;

            // Overshooting a limit clamps the position to it and reverses direction, pointing
            // _endPos at the opposite limit.
            if (nextPos < _left.x)
            {
                nextPos = _left.x;
                _dir = EDirection.Right;
                _moveDir = _dir == EDirection.Left ? -1 : 1;
                _endPos = _right;
            }
            else if (nextPos > _right.x)
            {
                nextPos = _right.x;
                _dir = EDirection.Left;
                _moveDir = _dir == EDirection.Left ? -1 : 1;
                _endPos = _left;
            }

            // y and z stay pinned to the left limit.
            transform.position = new Vector3(nextPos, _left.y, _left.z);
        }
        return true;
    }

    public override void OnActivate()
    {
        gameObject.SetActive(true);
    }

    public override void OnInvalid()
    {
        gameObject.SetActive(false);
    }

    public override void OnBreak()
    {
        _ownRow = null;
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
