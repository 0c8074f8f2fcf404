// Stand-in for the Facebook sign-in and graph service (GL_FB calls it). Login always succeeds as a local player
// whose id and name come from the environment variables FB_PLAYER_ID / FB_PLAYER_NAME (default "local" / "Player");
// the player's friends come from FB_FRIENDS ("id:name,id:name", none by default). Graph results are dictionaries
// with "id", "name" and "picture" -> "data" -> "url" (a local file:// url: there is no picture, the WWW stand-in
// gives a blank texture for it); the friend list is { "data": [ those, ... ] }.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class SignInService
    {
        public static bool IsLoggedIn { get; private set; }

        /// <summary>Logs in, then reports whether it succeeded.</summary>
        public static void LogIn(Action<bool> onResult)
        {
            IsLoggedIn = true;
            onResult(true);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        public static void ShareLink(string contentUrl, string title, string description, string photoUrl)
        {
            Debug.Log("facebook share: " + title + " " + contentUrl);
        }

        /// <summary>The logged-in player: id, name, picture.</summary>
        public static void GetMe(Action<IGraphResult> callback)
        {
            string id = Environment.GetEnvironmentVariable("FB_PLAYER_ID");
            string name = Environment.GetEnvironmentVariable("FB_PLAYER_NAME");
            callback(new GraphResult(User(string.IsNullOrEmpty(id) ? "local" : id,
                string.IsNullOrEmpty(name) ? "Player" : name)));
        }

        /// <summary>The player's friends who play the game: { "data": [ { id, name, picture }, ... ] }.</summary>
        public static void GetFriends(Action<IGraphResult> callback)
        {
            List<object> friends = new List<object>();
            string setting = Environment.GetEnvironmentVariable("FB_FRIENDS");
            if (!string.IsNullOrEmpty(setting))
            {
                foreach (string entry in setting.Split(','))
                {
                    string[] idName = entry.Split(':');
                    friends.Add(User(idName[0], idName[1]));
                }
            }
            callback(new GraphResult(new Dictionary<string, object> { { "data", friends } }));
        }

        private static Dictionary<string, object> User(string id, string name)
        {
            Dictionary<string, object> picture = new Dictionary<string, object>
            {
                { "data", new Dictionary<string, object> { { "url", "file://facebook/" + id + "/picture" } } }
            };
            return new Dictionary<string, object> { { "id", id }, { "name", name }, { "picture", picture } };
        }
    }
}
