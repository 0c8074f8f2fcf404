using UnityEngine;

/// <summary>
/// 动画特效 (吸铁石), 持续 _life 秒
/// </summary>
public class GL_Effect_Animator : GL_ObjectBase
{
    public float _life;

    private float _timer;

    public void ResetUpdateTime()
    {
        _timer = 0;
    }

    public override bool DoUpdate(float dt)
    {
        if (_life <= 0)
        {
            return true;
        }
        _timer += dt;
        return _timer < _life;
    }
}
