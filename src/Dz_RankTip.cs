/*
 * Pooled marker tied to one row number and an optional name. SetFBRanking assigns both and clears
 * the reached flag, IsThisRow matches a row, and SetActive only sets that flag without touching
 * the GameObject.
 */
using UnityEngine;

/// <summary>
/// 排名提示: 自己的最高纪录 (name 为空) 或FB好友所在的层, 主角到达时激活
/// </summary>
public class Dz_RankTip : GL_ObjectBase
{
    [HideInInspector]
    public int _rowNumber;
    [HideInInspector]
    public string _name;
    [HideInInspector]
    public bool _isReached;

    public void SetFBRanking(int rowNumber, string name)
    {
        _rowNumber = rowNumber;
        _name = name;
        _isReached = false;
    }

    public bool IsThisRow(int rowNumber)
    {
        return _rowNumber == rowNumber;
    }

    public void SetActive()
    {
        _isReached = true;
    }
}
