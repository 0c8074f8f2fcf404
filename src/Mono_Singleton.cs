using UnityEngine;

/// <summary>
/// 场景单例: the one in the scene, else a new GameObject holding it
/// </summary>
public class Mono_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _inst;

    public static T _instance
    {
        get
        {
            if (_inst == null)
            {
                _inst = Object.FindObjectOfType<T>();
                if (_inst == null)
                {
                    _inst = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _inst;
        }
    }
}
