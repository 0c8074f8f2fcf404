using UnityEngine;

/// <summary>
/// 场景中可回收的物体 (taken from and given back to GL_ResourcePool)
/// </summary>
public abstract class GL_ObjectBase : MonoBehaviour
{
    [HideInInspector]
    public bool _isActivate;

    // the prefab this copy was taken for; null when the object is not a pool instance
    internal GL_ObjectBase _poolPrefab;

    /// <summary>
    /// 每帧更新, false = finished
    /// </summary>
    public virtual bool DoUpdate(float dt)
    {
        return true;
    }

    public void Resource_Activate()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 回收到对象池
    /// </summary>
    public virtual void Resource_Destory()
    {
        if (_poolPrefab == null || !_isActivate)
        {
            return;
        }
        _isActivate = false;
        Mono_Singleton<GL_ResourcePool>._instance.SaveObject(this);
    }
}
