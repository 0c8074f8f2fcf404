/*
 * Static lookups that read rows by ID from the dictionaries held by DataModuleManager's instance.
 * Each one uses TryGetValue, so an unknown ID yields null instead of throwing, and callers must
 * check the result before using it.
 */
namespace DataModule
{
    /// <summary>
    /// 按 ID 查表，没有则返回 null
    /// </summary>
    public static class GameDataTable
    {
        public static TableSignInData GetTableSignInData(int id)
        {
            TableSignInData data;
            DataModuleManager._instance.TableSignInData_Dictionary.TryGetValue(id, out data);
            return data;
        }

        public static TableDailyTaskData GetTableDailyTaskData(int id)
        {
            TableDailyTaskData data;
            DataModuleManager._instance.TableDailyTaskData_Dictionary.TryGetValue(id, out data);
            return data;
        }

        public static TableNormalTaskData GetTableNormalTaskData(int id)
        {
            TableNormalTaskData data;
            DataModuleManager._instance.TableNormalTaskData_Dictionary.TryGetValue(id, out data);
            return data;
        }
    }
}
