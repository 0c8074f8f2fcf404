/// <summary>
/// 动画特效 (吸铁石), 持续 _life 秒
/// </summary>
public class GL_Effect_Animator : GL_Effect
{
}
