/*
 * Moves a cannon shot that its owner drives by calling DoUpdate each frame after Init. The shot
 * first plays a pull-back phase, setting its local x offset from _pullBow for _pullBowTime
 * seconds. It then flies along x in world space at _data._moveSpeed until its timer reaches
 * _data._life, and finally destroys itself and returns false so the owner drops it. Touching a
 * Character-layer collider costs one cap and moves it to the destroy state, which takes effect on
 * the next DoUpdate.
 */
using UnityEngine;

/// <summary>
/// 移动障碍移动模块,配合Cannon_Bullet。
/// </summary>
public class Dz_Cannon_Bullet : GL_ObjectBase
{
    private enum Bullet_Bow_State
    {
        none = 0,//无状态
        PullBow = 1,//拉弓状态
        shot = 2,//射击状态
        destory = 3,//销毁状态
    }
    [Header("拉弓曲线,x-t;y-位移")]
    public AnimationCurve _pullBow;
    [Header("拉弓时间")]
    public float _pullBowTime = 2f;

    private Data_BulletCannon _data;
    private Bullet_Bow_State _state;
    private float _timer;
    private bool isInit;
    private Transform _born;
    private int dir;
    //初始化数据
    public void Init(Data_BulletCannon data)
    {
        _data = data;
        isInit = true;
        _born = transform;
        GetComponent<SpriteRenderer>().flipX = _data._launchDir ? false : true;
        _state = Bullet_Bow_State.PullBow;
        // Launching from the right gives dir -1, so the shot travels toward negative x.
        dir = _data._launchDir ? -1 : 1;
        _timer = 0f;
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
            _state = Bullet_Bow_State.destory;
        }
    }

    //逻辑函数，返回true 则继续当前逻辑，false则结束
    public override bool DoUpdate(float dt)
    {
        // Before Init there is no data to read, so the shot idles but returns true to stay in its
        // owner's list.
        if (!isInit)
            return true;

        switch (_state)
        {
            case Bullet_Bow_State.PullBow:
                {
                    // _timer is not reset on this switch, so the _life check below counts from
                    // Init: with _pullBowTime 2 and _life 3 the flight lasts about one second.
                    if (_timer > _pullBowTime)
                    {
                        _state = Bullet_Bow_State.shot;
                        Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Brow);
                    }
                    else
                    {
                        _timer += dt;
                        // The offset points opposite to dir, so for a positive curve value a shot
                        // launched from the right is drawn back toward +x before it flies left.
                        transform.localPosition = Vector3.right * _pullBow.Evaluate(_timer) * dir * -1f;
                    }
                }
                break;
            case Bullet_Bow_State.shot:
                {
                    if (_timer >= _data._life)
                    {
                        _state = Bullet_Bow_State.destory;
                    }
                    else
                    {
                        _timer += dt;
                        transform.position += new Vector3(dir * dt * _data._moveSpeed, 0, 0);
                    }
                }
                break;
            case Bullet_Bow_State.destory:
                {
                    Resource_Destory();
                    return false;
                }
            default:
                break;
        }


        return true;
    }

}
