/*
 * Thin wrapper over SignInService for login state, login, logout, link sharing and graph queries
 * about the player and their friends. Login turns the service's boolean result into one of two
 * callbacks, success or failure.
 */
using System;
using Facebook.Unity;

/// <summary>
/// Facebook: 登录、登出、分享、获取自己和朋友的信息
/// </summary>
public class GL_FB : Singleton<GL_FB>
{
    public delegate void OnFBLoginFaild();

    public bool IsLoginIn()
    {
        return SignInService.IsLoggedIn;
    }

    public void Login(Action onSuccess, OnFBLoginFaild onFail)
    {
        SignInService.LogIn((isSuccess) =>
        {
            if (isSuccess)
            {
                onSuccess();
            }
            else
            {
                onFail();
            }
        });
    }

    public void Logout()
    {
        SignInService.LogOut();
    }

    public void FBShareLink(string contentUrl, string title, string description, string photoUrl)
    {
        SignInService.ShareLink(contentUrl, title, description, photoUrl);
    }

    /// <summary>
    /// 获取自己的 id、名字、头像
    /// </summary>
    public void FBGetMyInfo(Action<IGraphResult> callback)
    {
        // The callback receives the raw IGraphResult, and parsing it is left to the caller.
        SignInService.GetMe(callback);
    }

    /// <summary>
    /// 获取在玩本游戏的朋友
    /// </summary>
    public void FBGetFBFriendInGame(Action<IGraphResult> callback)
    {
        SignInService.GetFriends(callback);
    }
}
