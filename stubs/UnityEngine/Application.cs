// Stands in for the Unity engine: UnityEngine.Application (data folders, OpenURL).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder holding Resources/ (the assemblies' folder).</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        /// <summary>GAME_DATA_DIR if set, else ~/.towergame; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".towergame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>There is no browser: prints the address.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url " + url);
        }
    }
}
