using System;

public class GL_Time : Singleton<GL_Time>
{
    /// <summary>
    /// 当前时间 (seconds since 1970-01-01 UTC)
    /// </summary>
    public double CalculateSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
    }
}
