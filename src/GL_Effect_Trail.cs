/// <summary>
/// 跳跃拖尾特效 (_isLoop: 一直跟随主角)
/// </summary>
public class GL_Effect_Trail : GL_Effect
{
    public bool _isLoop;

    public override bool DoUpdate(float dt)
    {
        // A looping trail never finishes: DoUpdate stays true and the base _life timer is not
        // advanced.
        if (_isLoop)
        {
            return true;
        }
        return base.DoUpdate(dt);
    }
}
