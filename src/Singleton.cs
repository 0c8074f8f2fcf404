/// <summary>
/// 普通单例 (lazily created on first use)
/// </summary>
public class Singleton<T> where T : new()
{
    private static T _inst;

    public static T _instance
    {
        get
        {
            if (_inst == null)
            {
                _inst = new T();
            }
            return _inst;
        }
    }
}
