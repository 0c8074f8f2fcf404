// Stands in for the Unity engine: UnityEngine.WWW (no network: completes at once; local files give a blank texture).
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Texture2D _texture;
        readonly string _error;

        public WWW(string url)
        {
            if (url.StartsWith("file://") || Path.IsPathRooted(url)) _texture = new Texture2D(2, 2) { name = url };
            else _error = "no network";
        }

        public override bool keepWaiting => false;
        public string error => _error;
        public Texture2D texture => _texture;

        public void Dispose() { }
    }
}
