/*
 * Loads a Facebook ranking board: it resets shared state, asks the Facebook wrapper for the
 * player's own profile and in-game friends, fetches every listed user's score from the game
 * server, then sorts and ranks the list. The steps finish in any order as callbacks arrive, so six
 * completion flags gate them. The score coroutine waits until both user lookups and both avatar
 * flags are set, and the sort coroutine waits until scores have arrived. Callers poll
 * IsTotallyComplete before reading _rankingList. Login with a one-time first-login reward, logout,
 * link sharing and uploading the player's own score sit alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class Dz_FB_View : Mono_Singleton<Dz_FB_View> {
    /// <summary>
    /// Set from the profile callback; until then PostSelfRankingData finds no matching entry and
    /// uploads nothing.
    /// </summary>
    public string _selfID;
    /// <summary>
    /// Set only when the avatar download finishes, including a failed download, where the sprite is
    /// null.
    /// </summary>
    private bool _isLoadingAvatorComplete_self = false;
    /// <summary>
    /// Set in the same friend callback as the user flag, since friend avatars are not downloaded
    /// here.
    /// </summary>
    private bool _isLoadingAvatorComplete_friends = false;
    private bool _isLoadingUserComplete_self = false;
    private bool _isLoadingUserComplete_friends = false;
    private bool _isLoadingScoreComplete = false;
    private bool _isSortScoreComplete = false;

    private static GL_FB.OnFBLoginFaild bt;//bt用来调试，调试的时候建议把OnFBLoginFaild 改为static
    public List<Data_Ranking> _rankingList = new List<Data_Ranking>();

    /// <summary>
    /// Receives the downloaded sprite, or null when the request reported an error.
    /// </summary>
    private delegate void OnSetSprite(Sprite res);

    public GL_FB FB => GL_FB._instance;

    /// <summary>
    /// True only when all four user and avatar flags are set; GetAllUsersScore waits on this before
    /// collecting IDs.
    /// </summary>
    private bool IsLoadingUserComplete =>
        _isLoadingUserComplete_friends && _isLoadingUserComplete_self && _isLoadingAvatorComplete_self &&
        _isLoadingAvatorComplete_friends;

    private bool IsLoadingScoreComplete => IsLoadingUserComplete && _isLoadingScoreComplete;
    /// <summary>
    /// Final readiness check for callers: scores merged and ranks assigned.
    /// </summary>
    public bool IsTotallyComplete => IsLoadingScoreComplete && _isSortScoreComplete;
    public bool IsSelfComplete => _isLoadingAvatorComplete_self && _isLoadingUserComplete_self;

    /// <summary>
    /// 连接FB，判定包名FBID
    /// </summary>
    public void ConnectFB(Data_FBReward firstReward = null)
    {
        // Already logged in goes straight to the ranking UI; otherwise the login callback chooses
        // the screen.
        if (FB.IsLoginIn())
        {
            UI_Diplomats._instance.ShowUI("Ranking");
        }
        else
        {
            FB.Login(() =>
                {
                    // Read from archived character data, so the reward UI appears once per save;
                    // the flag is cleared before the UI opens. The failure callback does nothing.
                    bool isFirstLogin = GL_CoreData._instance._archivedData_Character._isFirstLoginFB;
                    if (isFirstLogin)
                    {
                        GL_CoreData._instance._archivedData_Character._isFirstLoginFB = false;
                        Debug.Log("first login reward!!");
                        UI_Diplomats._instance.ShowUI("FBReward", firstReward);
                    }
                    else
                    {
                        UI_Diplomats._instance.ShowUI("Ranking");
                    }
                },
                () => { });
        }
    }
    

    /// <summary>
    /// 发送自己的高分
    /// </summary>
    /// <param name="score"></param>
    public void PostSelfRankingData(int score)
    {
        //找出自己的RankingData
        var rankingdata = FindUserByFBID(_selfID);
        // Null before the profile callback has run or after Clear, in which case no upload
        // happens.
        if (rankingdata != null)
        {
            //上传分数
            GL_ServerCommunication._instance.UploadScore(rankingdata.fbID, score);
        }
    }

    /// <summary>
    /// 初始化排行榜数据
    /// </summary>
    public void InitRankingListData()
    {
        // Clear must run first so stale entries and flags from an earlier load do not satisfy the
        // coroutines' wait conditions. Both coroutines start together but poll once per frame, so
        // the fetch waits for users and the sort waits for scores.
        Clear();
        //获取自己数据
        GetSelfRankingData();
        //获取朋友数据
        GetFriendsRankingData();
        //获取所有人的分数
        StartCoroutine(GetAllUsersScore());
        //排序
        StartCoroutine(SortRankingByScore());
    }

    /// <summary>
    /// 初始化排行榜数据
    /// </summary>
    public void TestInit()
    {
        // Builds three placeholder friends and marks the self flags done without adding a self
        // entry, so scoring and sorting run on only those three.
        Clear();
        _isLoadingUserComplete_self = true;
        _isLoadingAvatorComplete_self = true;
        List<Data_Ranking> friendList = new List<Data_Ranking>(); //存储邀请数据
        Data_Ranking fD = new Data_Ranking();
        fD.name = "t1";
        fD.fbID = "t1";
        friendList.Add(fD);

        Data_Ranking fD2 = new Data_Ranking();
        fD2.name = "t2";
        fD2.fbID = "t2";
        friendList.Add(fD2);

        Data_Ranking fD3 = new Data_Ranking();
        fD3.name = "t3";
        fD3.fbID = "t3";
        friendList.Add(fD3);


        for (var i = 0; i < friendList.Count; i++)
        {
            _rankingList.Add(friendList[i]);
        }
        _isLoadingUserComplete_friends = true;
        _isLoadingAvatorComplete_friends = true;
        //获取所有人的分数
        StartCoroutine(GetAllUsersScore());
        //排序
        StartCoroutine(SortRankingByScore());
    }

    /// <summary>
    /// 分享
    /// </summary>
    public void ShareFB()
    {
        var contentUrl =
            "https://play.google.com/store/apps/details?id=com.example.jumpgame";
        var contentTitle =
            "happy game";
        var contentDescription =
            "i got a new score,come play with me!";
        var photoURL =
            "https://images.example/share_icon.png";
        FB.FBShareLink(contentUrl, contentTitle, contentDescription, photoURL);
    }

    /// <summary>
    /// 是否已登录FB
    /// </summary>
    /// <returns></returns>
    public bool IsConnectFB()
    {
        return FB.IsLoginIn();
    }

    /// <summary>
    /// 登出Facebook
    /// </summary>
    public void LogoutFB()
    {
        if (IsConnectFB())
        {
            FB.Logout();
        }
        else
        {
            Debug.Log("未登录FB！！！");
        }
    }

    /// <summary>
    /// 获取自己排名数据
    /// </summary>
    private void GetSelfRankingData()
    {
        Data_Ranking data = new Data_Ranking();
        // The same data object is captured here and by the avatar callback started inside
        // AnalysisFBDATAToRankingData, so it later receives the sprite.
        FB.FBGetMyInfo((res) =>
            {
                AnalysisFBDATAToRankingData(res, data);
                _selfID = data.fbID;
                _rankingList.Add(data);
                _isLoadingUserComplete_self = true;

                // Started only after _selfID is set, so its wait loop passes on the first frame.
                StartCoroutine(UpdateLocalScore());
            }
        );
    }

    /// <summary>
    /// 获取朋友排名数据
    /// </summary>
    private void GetFriendsRankingData()
    {
        FB.FBGetFBFriendInGame(res =>
            {
                List<Data_Ranking> friendList = new List<Data_Ranking>(); //存储邀请数据
                // Expects ResultDictionary["data"] to be a list of dictionaries each with "name"
                // and "id"; only those two are copied, leaving score at its default until the
                // server reply.
                foreach (Dictionary<string, object> friend in (List<object>)res.ResultDictionary["data"])
                {
                    Data_Ranking fD = new Data_Ranking();
                    fD.name = friend["name"].ToString();
                    fD.fbID = friend["id"].ToString();
                    friendList.Add(fD);
                }

                for (var i = 0; i < friendList.Count; i++)
                {
                    _rankingList.Add(friendList[i]);
                }

                _isLoadingUserComplete_friends = true;
                _isLoadingAvatorComplete_friends = true;
            }
        );
    }

    /// <summary>
    /// 按分数排序
    /// </summary>
    /// <returns></returns>
    private IEnumerator SortRankingByScore()
    {
        // Yields once per frame until users are loaded and the server callback has set the score
        // flag.
        while (!IsLoadingScoreComplete)
        {
            yield return null;
        }

        // Descending by score: scores 10, 30, 20 become 30, 20, 10 with ranks 1, 2, 3. List.Sort
        // is not stable, so users with equal scores may come out in either order and get different
        // ranks.
        _rankingList.Sort(
            (Data_Ranking a, Data_Ranking b) => { return b.score.CompareTo(a.score); }
        );

        //排名
        for (int i = 0; i < _rankingList.Count; i++)
        {
            _rankingList[i].rank = i + 1;
        }

        _isSortScoreComplete = true;
        yield return null;
    }

    /// <summary>
    /// 获取所有用户的分数
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetAllUsersScore()
    {
        while (!IsLoadingUserComplete)
        {
            yield return null;
        }

        // Includes self and friends in list order; the server reply is matched back by ID, not by
        // position.
        List<string> ids = new List<string>();
        for (var i = 0; i < _rankingList.Count; i++)
        {
            ids.Add(_rankingList[i].fbID);
        }

        //这里先传id，因为不知道签名认证的日期格式
        GL_ServerCommunication._instance.FetchScores(ids, (obj) =>
        {
            // Reply entries whose platformid is not in the list are skipped, and users absent from
            // the reply keep their previous score. The flag is set even when data is null, so
            // sorting still proceeds.
            for (var i = 0; obj.data != null && i < obj.data.Length; i++)
            {
                var platformid = obj.data[i].platformid;
                Data_Ranking data = FindUserByFBID(platformid);
                if (data != null)
                {
                    data.score = obj.data[i].score;
                }
            }
            _isLoadingScoreComplete = true;
        });

        yield return null;
    }

    /// <summary>
    /// 更新本地最高分
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateLocalScore()
    {
        while (!_isLoadingUserComplete_self)
        {
            yield return null;
        }

        // Replaces the archived best score with the server value when the reply has at least one
        // entry, then raises Game_BestScore; an empty reply leaves it unchanged.
        GL_ServerCommunication._instance.FetchScores(new List<string>() {_selfID},
            (obj) =>
            {
                if (obj.data != null && obj.data.Length > 0)
                {
                    GL_CoreData._instance._archivedData_Character._bestScore = obj.data[0].score;
                    GL_GameEvent._instance.SendEvent(EEventID.Game_BestScore,null,false);//总分变化
                }
                
            });

        yield return null;
    }

    /// <summary>
    /// 根据ID获得数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private Data_Ranking FindUserByFBID(string id)
    {
        // Linear search returning the first entry with that ID, or null; with duplicate IDs later
        // entries are never found.
        for (var i = 0; i < _rankingList.Count; i++)
        {
            if (_rankingList[i].fbID == id)
            {
                return _rankingList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 由FB.API返回数据转换成RankingData
    /// </summary>
    /// <param name="res"></param>
    /// <param name="data"></param>
    private void AnalysisFBDATAToRankingData(IGraphResult res, Data_Ranking data)
    {
        IDictionary<string, object> dic = res.ResultDictionary;
        // Reads top-level "id" and "name", then the avatar URL from the nested picture, data and
        // url dictionaries.
        data.fbID = dic["id"].ToString(); //获取FB的唯一ID

        data.name = dic["name"].ToString(); //获取昵称

        //获取头像
        var picDIC = dic["picture"] as Dictionary<string, object>;

        var picDataDIC = picDIC["data"] as Dictionary<string, object>;

        var pictureURL = picDataDIC["url"] as string;

        // The avatar arrives later; the self avatar flag is set in this callback, so
        // IsLoadingUserComplete waits for the download.
        StartCoroutine(GetImage(pictureURL, (sp) =>
        {
            data.avator = sp;
            _isLoadingAvatorComplete_self = true;
        }));
    }

    /// <summary>
    /// 通过url获取图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    IEnumerator GetImage(string url, OnSetSprite action)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            // The rect covers the whole texture and pivot (0,0) puts the sprite's origin at its
            // bottom-left corner.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));

            if (action != null)
            {
                action(sprite);
            }
        }
        else if (action != null)
        {
            action(null);
        }
        // Released after either branch, once any sprite has been created from its texture.
        www.Dispose();
    }

    /// <summary>
    /// 清空所有数据
    /// </summary>
    private void Clear()
    {
        // Resets all six flags so IsTotallyComplete reads false until a fresh load completes.
        _rankingList.Clear();
        _isLoadingAvatorComplete_self = false;
        _isLoadingAvatorComplete_friends = false;
        _isLoadingUserComplete_self = false;
        _isLoadingUserComplete_friends = false;
        _isLoadingScoreComplete = false;
        _isSortScoreComplete = false;
    }
}
