/*
 * Drives a toxic smog prop. When activated, unless the hero is protected, it zooms the camera for
 * a duration from the prop table and adds itself to the character's effect list, then destroys
 * itself. As a running effect, DoUpdate counts the duration down and ReturnContinueEffectTime
 * reports the time left.
 */
using UnityEngine;

public class GL_Props_ToxicSmog : GL_Scene_Props
{
    private float _timer;
    private int _activateTime;
    protected override void Init_Self()
    {
        _propsLevel = 0;
        _timer = 0;
        // Duration in whole seconds, looked up by the item level that GL_CoreData reports for smog
        // rather than by _propsLevel.
        _activateTime = Mono_Singleton<Dz_Data_Props>._instance.GetPropValueByLv(EPropsType.ToxicSmog, GL_CoreData._instance.GetItemLevel(EPropsType.ToxicSmog, true));
    }
    public override bool DoUpdate(float dt)
    {
        // Once the timer reaches the duration it is reset to 0 and false ends the effect, so
        // ReturnContinueEffectTime reports 0 afterwards.
        if (_timer >= _activateTime)
        {
            _timer = 0;
            return false;
        }
        _timer += dt;

        return true;
    }

    protected override void Activate()
    {
        if (!Mono_Singleton<GL_Character>._instance._hero._isPreventToxicSmog)
        {
            Mono_Singleton<GL_Camera>._instance.TriggerCameraZoom(_activateTime);
            Mono_Singleton<GL_Character>._instance.Props_AddEffectList(this);
        }
        State = EPropsState.destory;
    }
    public override float ReturnContinueEffectTime()
    {
        // Remaining seconds only while the effect runs; for example, a duration of 5 with the
        // timer at 3.2 gives 1.8.
        if (_timer <= 0 || _timer >= _activateTime) return 0;
        return _activateTime - _timer;
    }
}
