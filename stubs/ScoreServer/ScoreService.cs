// Stand-in for the ranking score server (GL_ServerCommunication calls it): it keeps the uploaded score of each
// player id in <persistentDataPath>/scores.json and returns the scores of the ids asked for.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace ScoreServer
{
    public static class ScoreService
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "scores.json");

        public static void Upload(string platformId, int score)
        {
            Dictionary<string, int> scores = Load();
            scores[platformId] = score;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(scores));
        }

        /// <summary>The (id, score) of each asked id that has a score, in the order asked.</summary>
        public static List<KeyValuePair<string, int>> Fetch(List<string> platformIds)
        {
            Dictionary<string, int> scores = Load();
            List<KeyValuePair<string, int>> result = new List<KeyValuePair<string, int>>();
            foreach (string id in platformIds)
            {
                if (scores.TryGetValue(id, out int score))
                {
                    result.Add(new KeyValuePair<string, int>(id, score));
                }
            }
            return result;
        }

        private static Dictionary<string, int> Load()
        {
            if (!File.Exists(FilePath))
            {
                return new Dictionary<string, int>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath));
        }
    }
}
