/// <summary>
/// 特效: 播放 _life 秒后回收 (_life <= 0: 直到 Resource_Destory)
/// </summary>
public class GL_Effect : GL_ObjectBase
{
    public float _life = 1;

    protected float _timer;

    public void ResetUpdateTime()
    {
        _timer = 0;
    }

    public override bool DoUpdate(float dt)
    {
        // At zero or below, the effect never ends by time.
        if (_life <= 0)
        {
            return true;
        }
        _timer += dt;
        // Returning false ends the effect. _life 1 at dt 1/30 lasts about 30 updates.
        return _timer < _life;
    }
}
