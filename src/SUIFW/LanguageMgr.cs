/*
 * Loads every language row once, on the first GetInstance call, and answers text lookups by ID in
 * the current language. Language starts as EN and is switched by setting the Language property.
 * ShowText then picks the CN or EN column of the row.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// 语言管理：按ID显示当前语言的文本（Resources/Data/Language.json）
    /// </summary>
    public class LanguageMgr
    {
        private static LanguageMgr _instance;

        private Language _language = Language.EN;
        private Dictionary<int, LanguageRow> _dicTexts = new Dictionary<int, LanguageRow>();

        private LanguageMgr()
        {
            string text = Resources.Load<TextAsset>("Data/Language").text;
            // IncludeFields is needed because LanguageRow uses public fields, which the serializer
            // skips by default.
            List<LanguageRow> rows = JsonSerializer.Deserialize<List<LanguageRow>>(text, new JsonSerializerOptions { IncludeFields = true });
            foreach (LanguageRow row in rows)
            {
                // The indexer keeps the last row when an ID repeats.
                _dicTexts[row.ID] = row;
            }
        }

        public static LanguageMgr GetInstance()
        {
            if (_instance == null)
            {
                _instance = new LanguageMgr();
            }
            return _instance;
        }

        public Language Language
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// 显示文本，没有这个ID时返回ID本身
        /// </summary>
        public string ShowText(int id)
        {
            LanguageRow row;
            if (!_dicTexts.TryGetValue(id, out row))
            {
                // For example, an unknown ID 1234 shows as "1234", so missing entries are visible
                // on screen.
                return id.ToString();
            }
            // Any language other than CN reads the EN column.
            return _language == Language.CN ? row.CN : row.EN;
        }

        private class LanguageRow
        {
            public int ID;
            public string EN;
            public string CN;
        }
    }
}
