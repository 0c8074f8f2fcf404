/*
 * Loads the game's nine configuration tables once, when the singleton is first created, and keeps
 * each one as a dictionary from row ID to row. Each table's JSON is found by its row type's name,
 * so Load<T> needs no other setting. Every row type derives from TableData, which supplies the ID
 * key.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DataModule
{
    /// <summary>
    /// 表格数据：构造时从 Resources/Data/表名.json 读入，按行 ID 存放
    /// </summary>
    public class DataModuleManager : Singleton<DataModuleManager>
    {
        public Dictionary<int, TableBoxData> TableBoxData_Dictionary { get; private set; }
        public Dictionary<int, TableBoxRefreshData> TableBoxRefreshData_Dictionary { get; private set; }
        public Dictionary<int, TableSignInData> TableSignInData_Dictionary { get; private set; }
        public Dictionary<int, TableDailyTaskData> TableDailyTaskData_Dictionary { get; private set; }
        public Dictionary<int, TableNormalTaskData> TableNormalTaskData_Dictionary { get; private set; }
        public Dictionary<int, TableTaskLineData> TableTaskLineData_Dictionary { get; private set; }
        public Dictionary<int, TableSkinTrailData> TableSkinTrailData_Dictionary { get; private set; }
        public Dictionary<int, TableSkinCapData> TableSkinCapData_Dictionary { get; private set; }
        public Dictionary<int, TableHeroData> TableHeroData_Dictionary { get; private set; }

        public DataModuleManager()
        {
            TableBoxData_Dictionary = Load<TableBoxData>();
            TableBoxRefreshData_Dictionary = Load<TableBoxRefreshData>();
            TableSignInData_Dictionary = Load<TableSignInData>();
            TableDailyTaskData_Dictionary = Load<TableDailyTaskData>();
            TableNormalTaskData_Dictionary = Load<TableNormalTaskData>();
            TableTaskLineData_Dictionary = Load<TableTaskLineData>();
            TableSkinTrailData_Dictionary = Load<TableSkinTrailData>();
            TableSkinCapData_Dictionary = Load<TableSkinCapData>();
            TableHeroData_Dictionary = Load<TableHeroData>();
        }

        private static Dictionary<int, T> Load<T>() where T : TableData
        {
            // The asset name comes from typeof(T).Name, so renaming a row class changes which
            // asset is read; for example, TableHeroData reads Data/TableHeroData.
            string json = Resources.Load<TextAsset>("Data/" + typeof(T).Name).text;
            Dictionary<int, T> dic = new Dictionary<int, T>();
            // Rows are read with the default System.Text.Json options: names match
            // case-sensitively, and only public properties are filled, not fields.
            foreach (T row in JsonSerializer.Deserialize<List<T>>(json))
            {
                // Dictionary.Add throws when an ID repeats, so a table with a duplicate ID makes
                // construction fail instead of keeping one of the rows.
                dic.Add(row.ID, row);
            }
            return dic;
        }
    }
}
