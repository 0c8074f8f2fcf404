/// <summary>
/// Reports network availability; as written it always returns true.
/// </summary>
public static class GL_NetworkReachability
{
    public static bool IsNetwork()
    {
        return true;
    }
}
