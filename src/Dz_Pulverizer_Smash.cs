/*
 * Runs one smashing piece through a loop of getReady, smashGo, smashWait and smashBack. An
 * external DoUpdate advances the loop after Init has placed the piece at _smashBornVec3 and
 * ChangeState has set the starting state. smashGo and smashBack slide it along x between the born
 * and end points, and smashGo ends with an effect and a camera shake at the end point. While
 * isHurtPeople is set, touching a Character-layer collider costs one cap and asks the owning
 * barrier to destroy its barriers.
 */
using UnityEngine;

public class Dz_Pulverizer_Smash : MonoBehaviour
{
    private EBarrierState_Pulverizer _activeState;
    private float _timer;
    private Data_Pulverizer _data;
    private float _dis;
    private bool isHurtPeople;

    public void Init(Data_Pulverizer data)
    {
        _data = data;
        transform.position = _data._smashBornVec3;
        GetComponentInChildren<SpriteRenderer>().flipX = _data._smashDir == EDirection.Left ? true : false;
        // _dis divides the lerp timer below, turning speed-scaled elapsed time into a fraction of
        // the full travel.
        _dis = Vector3.Distance(_data._smashBornVec3, _data._smashEndVec3);
        _timer = 0;
    }

    public void ChangeState(EBarrierState_Pulverizer state)
    {
        _activeState = state;
    }

    public void DoUpdate(float dt)
    {
        switch (_activeState)
        {
            case EBarrierState_Pulverizer.getReady:
                {
                    if (_timer >= _data._getReadyTime)
                    {
                        _activeState = EBarrierState_Pulverizer.smashGo;
                        _timer = 0;
                        Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Pulverizer);
                    }

                    // This runs after the reset above, so smashGo starts with _timer already equal
                    // to this frame's dt.
                    _timer += dt;
                    // Set on every getReady frame and cleared only when smashBack reaches home, so
                    // it stays set through smashGo, smashWait and smashBack.
                    isHurtPeople = true;
                }
                break;
            case EBarrierState_Pulverizer.idle:
                break;
            case EBarrierState_Pulverizer.smashGo:
                {
                    // Being within 0.02 units of the end counts as arrived.
                    if (Vector3.Distance(transform.position, _data._smashEndVec3) >= 0.02f)
                    {
                        _timer += dt * _data._smashGoSpeed;
                        // Lerps from the current x, not the start, with t = _timer / _dis rising
                        // each frame. For example, with _dis 4 and _timer 0.2, t is 0.05, so the
                        // piece moves 5% of the remaining gap. Once _timer reaches _dis, t clamps
                        // to 1 and the piece lands on the end.
                        float current = Mathf.Lerp(transform.position.x, _data._smashEndVec3.x, _timer / _dis);
                        transform.position = new Vector3(current, transform.position.y, transform.position.z);
                    }
                    else
                    {
                        _timer = 0;
                        _activeState = EBarrierState_Pulverizer.smashWait;
                        //生成砸地面特效
                        Mono_Singleton<Gl_EffectManager>._instance.PlayEffect(_data._owner._effect, null, _data._smashEndVec3);
                        Mono_Singleton<GL_Camera>._instance.TriggerCameraShake();
                    }
                }
                break;
            case EBarrierState_Pulverizer.smashBack:
                {
                    if (Vector3.Distance(transform.position, _data._smashBornVec3) >= 0.02f)
                    {
                        _timer += dt * _data._smashBackSpeed;
                        float current = Mathf.Lerp(transform.position.x, _data._smashBornVec3.x, _timer / _dis);
                        transform.position = new Vector3(current, transform.position.y, transform.position.z);
                    }
                    else
                    {
                        _timer = 0;
                        isHurtPeople = false;
                        _activeState = EBarrierState_Pulverizer.getReady;
                    }
                }
                break;
            case EBarrierState_Pulverizer.smashWait:
                {
                    if (_timer >= _data._smashWaitTime)
                    {
                        _activeState = EBarrierState_Pulverizer.smashBack;
                        _timer = 0;
                    }
                    _timer += dt;
                }
                break;
            default:
                break;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null || collision.gameObject == null)
            return;
        if (!isHurtPeople)
            return;
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            bool isNormalLoss = Singleton<GL_CoreData>._instance._curGameData.ChangeCapNum(-1);

            //通知一行阻碍物，阻碍物销毁
            if (!isNormalLoss)
                Mono_Singleton<GL_Camera>._instance.TriggerCameraWhiteScreen();
            _data._owner.DestoryBarriers();
        }
    }
}
