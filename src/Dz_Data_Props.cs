/*
 * Holds two levels of values for each prop type as inspector-editable arrays labelled with
 * GL_Name, and returns one value by type and level.
 */
using UnityEngine;

/// <summary>
/// 道具各等级的数值（下标 = 等级：0 普通，1 英雄触发或增幅）
/// </summary>
public class Dz_Data_Props : Mono_Singleton<Dz_Data_Props>
{
    [GL_Name("磁铁持续秒数")]
    public int[] _magnet = { 8, 12 };
    [GL_Name("炸弹清除层数")]
    public int[] _bomb = { 5, 8 };
    [GL_Name("宝石袋转化层数")]
    public int[] _gemBag = { 10, 15 };
    [GL_Name("火箭飞行层数")]
    public int[] _rocket = { 20, 30 };
    [GL_Name("毒雾持续秒数")]
    public int[] _toxicSmog = { 5, 3 };

    public int GetPropValueByLv(EPropsType type, int level)
    {
        int[] values;
        switch (type)
        {
            case EPropsType.Magnet:
                values = _magnet;
                break;
            case EPropsType.Bomb:
                values = _bomb;
                break;
            case EPropsType.GemBag:
                values = _gemBag;
                break;
            case EPropsType.Rocket:
                values = _rocket;
                break;
            case EPropsType.ToxicSmog:
                values = _toxicSmog;
                break;
            default:
                // Any prop type without an array here gives 0.
                return 0;
        }
        // The level is clamped to the array bounds, so level 5 on a two-entry array reads index 1
        // and a negative level reads index 0.
        return values[Mathf.Clamp(level, 0, values.Length - 1)];
    }
}
