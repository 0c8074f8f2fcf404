/*
 * Reuses scene objects per prefab. TakeObject pops a hidden copy or instantiates a new one.
 * GL_ObjectBase.Resource_Destory hands copies back through SaveObject, which hides them and stacks
 * them under their source prefab as the key.
 */
using System.Collections.Generic;

/// <summary>
/// 对象池: one stack of hidden copies per prefab
/// </summary>
public class GL_ResourcePool : Mono_Singleton<GL_ResourcePool>
{
    private Dictionary<GL_ObjectBase, Stack<GL_ObjectBase>> _poolDic = new Dictionary<GL_ObjectBase, Stack<GL_ObjectBase>>();

    public T TakeObject<T>(T prefab) where T : GL_ObjectBase
    {
        T obj;
        Stack<GL_ObjectBase> stack;
        if (_poolDic.TryGetValue(prefab, out stack) && stack.Count > 0)
        {
            obj = (T)stack.Pop();
        }
        else
        {
            obj = Instantiate(prefab);
            // Stamping the source prefab lets Resource_Destory find this copy's stack later;
            // objects not made here keep a null _poolPrefab and are never pooled.
            obj._poolPrefab = prefab;
        }
        obj._isActivate = true;
        obj.Resource_Activate();
        return obj;
    }

    public void SaveObject(GL_ObjectBase obj)
    {
        obj.gameObject.SetActive(false);
        // A returned copy stays parented under the pool and keeps its last local transform values
        // when it is taken again.
        obj.transform.SetParent(transform);
        Stack<GL_ObjectBase> stack;
        if (!_poolDic.TryGetValue(obj._poolPrefab, out stack))
        {
            stack = new Stack<GL_ObjectBase>();
            _poolDic.Add(obj._poolPrefab, stack);
        }
        stack.Push(obj);
    }
}
