// Stand-in for the rewarded-video ad network (GL_AD_Logic calls it): a placement asked to load is loaded at once
// and stays loaded; showing it completes at once and reports success, so the game's reward path runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        private static readonly HashSet<string> _loaded = new HashSet<string>();

        public static bool IsLoaded(string placement)
        {
            return _loaded.Contains(placement);
        }

        /// <summary>Loads the placement, then reports it loaded.</summary>
        public static void Load(string placement, Action<string> onLoaded)
        {
            _loaded.Add(placement);
            onLoaded(placement);
        }

        /// <summary>Shows the placement's video, then reports (placement, watched to the end).</summary>
        public static void Show(string placement, Action<string, bool> onFinished)
        {
            Debug.Log("ad shown: " + placement);
            onFinished(placement, true);
        }
    }
}
