/*
 * Uploads and fetches leaderboard scores through ScoreService, and wraps fetched pairs in
 * ScoresResponse/ScoreData objects for the caller.
 */
using System;
using System.Collections.Generic;
using ScoreServer;

/// <summary>
/// 排行榜分数服务器通信
/// </summary>
public class GL_ServerCommunication : Singleton<GL_ServerCommunication>
{
    public void UploadScore(string platformID, int score)
    {
        ScoreService.Upload(platformID, score);
    }

    /// <summary>
    /// 获取这些玩家的分数 (没有分数的玩家不返回)
    /// </summary>
    public void FetchScores(List<string> platformIDs, Action<ScoresResponse> callback)
    {
        // Fetch returns its result directly, so the callback runs before FetchScores returns.
        // Entries keep the order of the returned list.
        List<KeyValuePair<string, int>> scores = ScoreService.Fetch(platformIDs);
        ScoresResponse response = new ScoresResponse();
        response.data = new ScoreData[scores.Count];
        for (int i = 0; i < scores.Count; i++)
        {
            response.data[i] = new ScoreData { platformid = scores[i].Key, score = scores[i].Value };
        }
        callback(response);
    }
}

public class ScoresResponse
{
    public ScoreData[] data;
}

public class ScoreData
{
    public string platformid;
    public int score;
}
