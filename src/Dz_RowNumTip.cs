/*
 * Pooled marker holding a row number. SetNum rebinds it and clears the reached flag, and SetActive
 * only sets that flag.
 */
using UnityEngine;

/// <summary>
/// 层数提示 (每10层), 主角到达时激活
/// </summary>
public class Dz_RowNumTip : GL_ObjectBase
{
    [HideInInspector]
    public int _num;
    [HideInInspector]
    public bool _isReached;

    public void SetNum(int num)
    {
        _num = num;
        _isReached = false;
    }

    public void SetActive()
    {
        _isReached = true;
    }
}
