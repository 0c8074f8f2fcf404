/*
 * Holds one ranking row: fbID, name, rank, score, picture and the cell that shows it.
 */
using UnityEngine;

/// <summary>
/// 排行榜的一条数据
/// </summary>
public class Data_Ranking
{
    public string fbID;
    public string name;
    public int rank;
    public int score;
    public Sprite avator;
    public UI_InterfaceCell_Ranking host;
}
