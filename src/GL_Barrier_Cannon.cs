/*
 * Places a cannon just inside a randomly chosen row border. While active, it fires a
 * Dz_Cannon_Bullet every _launchInterval seconds from _bulletBornPoint. The cannon keeps its
 * bullets in a list and calls each one's DoUpdate itself, so bullets only move while the cannon is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

public class GL_Barrier_Cannon : GL_Scene_Barrier
{
    [Header("弓箭出生点")]
    public Transform _bulletBornPoint;
    [Header("发射间隔")]
    public float _launchInterval = 3;
    public float _life = 3;
    public float _moveSpeed = 5;

    //是否是从右边发射
    private bool _launchDir;
    private List<Dz_Cannon_Bullet> _bullets = new List<Dz_Cannon_Bullet>();
    private float _timer;
    public override bool Init_Barrier(GL_Scene_Row row)
    {
        _ownRow = row;
        Transform view = SUIFW.UnityHelper.FindTheChildNode(gameObject, "view");

        //随机选择发射方向
        int ran = Random.Range(0, 2);
        _launchDir = ran == 0 ? false : true;

        if (view != null)
        {
            view.GetComponent<SpriteRenderer>().flipX = _launchDir ? false : true;
        }

        // Steps inward from the border object by the filled border count plus half a slot; for
        // example, _rightBorder 1 and _wallOffset 1 put the cannon 1.5 units left of the right
        // border object.
        transform.position = _launchDir ?
            row._rightBorderObject.transform.position - Vector3.right * ((row._rightBorder * _wallOffset) + _wallOffset / 2f)
            : row._leftBorderObject.transform.position + Vector3.right * ((row._leftBorder * _wallOffset) + _wallOffset / 2f);

        // The check below needs _timer to exceed the interval, so the first shot fires on the
        // second active update.
        _timer = _launchInterval;

        return true;
    }

    public override bool DoUpdate(float dt)
    {
        if (State == EBarrierState.active)
        {
            //发射弓箭到起始点
            if (_timer > _launchInterval)
            {
                _timer = 0;
                // Each shot gets its own data object built from the current inspector values.
                Data_BulletCannon bullet = new Data_BulletCannon();
                bullet._launchDir = _launchDir;
                bullet._life = _life;
                bullet._moveSpeed = _moveSpeed;

                Dz_Cannon_Bullet bulletGo = Mono_Singleton<GL_Game>._instance.CreateBullet();
                if (bulletGo != null)
                {
                    bulletGo.transform.SetParent(_bulletBornPoint);
                    bulletGo.transform.localPosition = Vector3.zero;
                    bulletGo.Init(bullet);
                    _bullets.Add(bulletGo);
                }
            }
            else
            {
                _timer += dt;
            }

            //遍历已有弓箭生成的障碍镖
            for (int i = _bullets.Count - 1; i >= 0; i--)
            {
                if (!_bullets[i].DoUpdate(dt))
                {
                    _bullets.RemoveAt(i);
                }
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
        gameObject.SetActive(false);
    }

    public override void OnBreak()
    {
        _ownRow = null;
        Resource_Destory();
    }

}
