/*
 * Moves a gear back and forth along x at a constant _moveSpeed between two limits set inside the
 * row's border walls. It spins _showObject in a direction tied to its travel. Rows whose two
 * border counts add up to 4 or more refuse it. Touching a Character-layer collider costs one cap,
 * plays the hit effect and clears the row's barrier.
 */
using UnityEngine;

/// <summary>
/// 齿轮障碍
/// </summary>
public class GL_Barrier_Gear : GL_Scene_Barrier
{
    [GL_Name("显示物体")]
    public Transform _showObject;
    [GL_Name("移动速度")]
    public float _moveSpeed;
    [GL_Name("旋转速度")]
    public float _rotateSpeed = 15;
    [GL_Name("自身偏移")]
    public float _selfOffset = 0;
    private Vector3 _left;
    private Vector3 _right;
    private EDirection _dir;
    private int _moveDir;
    private Vector3 _rotateDir;
    private float _timer;

    public override bool IsRefusedRefresh(GL_Scene_Row row)
    {
        //场景上最多容纳4个
        int num = row._leftBorder + row._rightBorder;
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

        // The gear starts at a random x between the limits, at the left limit's height and depth.
        float x = Random.Range(_left.x, _right.x);

        transform.position = new Vector3(x, _left.y, _left.z);

        // Casts 0 or 1 to EDirection, so the starting direction is whichever members have those
        // values.
        _dir = (EDirection)Random.Range(0, 2);
        _moveDir = _dir == EDirection.Left ? -1 : 1;
        _rotateDir = _dir == EDirection.Left ? Vector3.forward : Vector3.back;

        _ownRow = row;

        return true;
    }

    public override bool DoUpdate(float dt)
    {
        if (State == EBarrierState.active)
        {
            _timer += dt;
            // _showObject has no null check and must be assigned.
            _showObject.Rotate(_rotateDir, dt * _rotateSpeed);

            // For example, _moveSpeed 2 and dt 0.1 move the gear 0.2 units this frame.
            float nextPos = transform.position.x + dt * _moveSpeed * _moveDir;

            // Overshooting a limit clamps the position to it and reverses both travel and spin.
            if (nextPos < _left.x)
            {
                nextPos = _left.x;
                _dir = EDirection.Right;
                _moveDir = _dir == EDirection.Left ? -1 : 1;
                _rotateDir = _dir == EDirection.Left ? Vector3.forward : Vector3.back;
            }
            else if (nextPos > _right.x)
            {
                nextPos = _right.x;
                _dir = EDirection.Left;
                _moveDir = _dir == EDirection.Left ? -1 : 1;
                _rotateDir = _dir == EDirection.Left ? Vector3.forward : Vector3.back;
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
