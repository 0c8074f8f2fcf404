/*
 * Shows at most one of three weather effect objects by setting WeatherType, whose setter acts only
 * when the value changes. RefreshWeather switches the weather at fixed row counts (snow from 0,
 * clear at 95, sand at 100, clear at 145) and forces no weather in Gold mode.
 * RefreshWeather_Special maps any row to the start of its band, so the right weather is set when
 * play starts mid-way rather than row by row.
 */
using UnityEngine;

/// <summary>
/// 天气系统管理
/// </summary>
public class GL_WeatherControl : Mono_Singleton<GL_WeatherControl>
{
    #region 变量

    [GL_Name("落叶")]
    public GameObject _blowObject;
    [GL_Name("下雪")]
    public GameObject _snowObject;
    [GL_Name("风沙")]
    public GameObject _sandObject;

    private EWeatherType _weatherType;
    #endregion

    #region 常规特效逻辑
    public void ClearWeather()
    {
        WeatherType = EWeatherType.NoWeather;
    }

    public void RefreshWeather(int rowNum)
    {
        // Gold mode always clears the weather, whatever the row.
        if (Mono_Singleton<GL_Game>._instance.GameMode == EGameMode.Gold)
        {
            WeatherType = EWeatherType.NoWeather;
            return;
        }

        // Only these exact rows change the weather; any other row keeps the current one, so it
        // must be called for each row as it is passed.
        if (rowNum == 0)
        {
            WeatherType = EWeatherType.Snow;
        }
        else if (rowNum == 50)
        {
            WeatherType = EWeatherType.Snow;
        }
        else if (rowNum == 95)
        {
            WeatherType = EWeatherType.NoWeather;
        }
        else if (rowNum == 100)
        {
            WeatherType = EWeatherType.Sand;
        }
        else if (rowNum == 145)
        {
            WeatherType = EWeatherType.NoWeather;
        }
    }

    public void RefreshWeather_Special(int rowNum)
    {
        if (rowNum < 45)
        {
            RefreshWeather(0);
        }
        else if (rowNum >= 45 && rowNum < 50)
        {
            // Row 45 matches no case in RefreshWeather, so rows 45 to 49 keep the current weather.
            RefreshWeather(45);
        }
        else if (rowNum >= 50 && rowNum < 95)
        {
            RefreshWeather(50);
        }
        else if (rowNum >= 95 && rowNum < 100)
        {
            RefreshWeather(95);
        }
        else if (rowNum >= 100 && rowNum < 145)
        {
            RefreshWeather(100);
        }
        else if (rowNum >= 145)
        {
            RefreshWeather(145);
        }
    }

    public EWeatherType WeatherType
    {
        get
        {
            return _weatherType;
        }

        set
        {
            // Repeating the same value does nothing, which avoids re-toggling the objects every
            // call.
            if (value != _weatherType)
            {
                switch (value)
                {
                    // None and NoWeather both hide all three objects; Blow is reached only by
                    // setting WeatherType directly.
                    case EWeatherType.None:
                        _blowObject.SetActive(false);
                        _snowObject.SetActive(false);
                        _sandObject.SetActive(false);
                        break;
                    case EWeatherType.Blow:
                        _blowObject.SetActive(true);
                        _snowObject.SetActive(false);
                        _sandObject.SetActive(false);
                        break;
                    case EWeatherType.Snow:
                        _blowObject.SetActive(false);
                        _snowObject.SetActive(true);
                        _sandObject.SetActive(false);
                        break;
                    case EWeatherType.Sand:
                        _blowObject.SetActive(false);
                        _snowObject.SetActive(false);
                        _sandObject.SetActive(true);
                        break;
                    case EWeatherType.NoWeather:
                        _blowObject.SetActive(false);
                        _snowObject.SetActive(false);
                        _sandObject.SetActive(false);
                        break;
                    default:
                        break;
                }

                // Stored after the objects are toggled so the next comparison uses the new value.
                _weatherType = value;
            }

        }
    }
    #endregion
}
