/*
 * Shows one leaderboard entry (rank, name, score and avatar) from a Data_Ranking.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

/// <summary>
/// 排行榜的一行
/// </summary>
public class UI_InterfaceCell_Ranking : MonoBehaviour
{
    public Data_Ranking _data;

    public void Init(Data_Ranking data)
    {
        _data = data;
        // The data is stored first because Refresh reads only _data.
        Refresh();
    }

    public void Refresh()
    {
        // Refresh reads the current _data again, so calling it after changing that object's fields
        // updates the row.
        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_rank").text = _data.rank.ToString();
        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_name").text = _data.name;
        UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_score").text = _data.score.ToString();
        UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_avator").overrideSprite = _data.avator;
    }
}
