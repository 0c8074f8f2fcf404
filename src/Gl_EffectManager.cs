/*
 * Takes effects from GL_ResourcePool, attaches them to a follow transform or places them at a
 * world position under this manager, and tracks them in _effectList. DoUpdate ticks each tracked
 * effect and releases it when its DoUpdate returns false. Effects already deactivated elsewhere
 * are only dropped from the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效管理: 从对象池取出特效, 更新, 结束后回收
/// </summary>
public class Gl_EffectManager : Mono_Singleton<Gl_EffectManager>
{
    private List<GL_ObjectBase> _effectList = new List<GL_ObjectBase>();

    /// <summary>
    /// follow 不为空: 挂在 follow 上跟随; 否则放在世界坐标 pos
    /// </summary>
    public GL_Effect PlayEffect(GL_Effect effect, Transform follow, Vector3 pos)
    {
        GL_Effect target = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(effect);
        SetEffect(target, follow, pos);
        target.ResetUpdateTime();
        return target;
    }

    public GL_Effect_Animator PlayEffectAnimator(GL_Effect_Animator effect, Transform follow, Vector3 pos, EDirection dir)
    {
        // The cast holds because the pool hands back an object of the prefab's own type.
        GL_Effect_Animator target = (GL_Effect_Animator)PlayEffect(effect, follow, pos);
        // This runs after SetEffect's zeroing, so it overrides the unit scale and mirrors the
        // effect on X when facing Left.
        target.transform.localScale = new Vector3(dir == EDirection.Left ? -1 : 1, 1, 1);
        return target;
    }

    public void RemoveEffect(GL_ObjectBase effect)
    {
        if (effect == null)
        {
            return;
        }
        _effectList.Remove(effect);
        // Only still-active effects are released, so one that was already returned to the pool is
        // not released twice.
        if (effect._isActivate)
        {
            effect.Resource_Destory();
        }
    }

    public void DoUpdate(float dt)
    {
        // Iterates backward so that RemoveAt does not shift entries that have not been visited
        // yet.
        for (int i = _effectList.Count - 1; i >= 0; i--)
        {
            GL_ObjectBase effect = _effectList[i];
            if (!effect._isActivate)
            {
                _effectList.RemoveAt(i);
            }
            else if (!effect.DoUpdate(dt))
            {
                _effectList.RemoveAt(i);
                effect.Resource_Destory();
            }
        }
    }

    private void SetEffect(GL_ObjectBase target, Transform follow, Vector3 pos)
    {
        if (follow != null)
        {
            GL_Tools.TransformMakeZero(target.transform, follow);
        }
        else
        {
            target.transform.SetParent(transform);
            target.transform.position = pos;
        }
        // Keeps each effect in the list once, even when a reused pool object is played again.
        if (!_effectList.Contains(target))
        {
            _effectList.Add(target);
        }
    }
}
