/*
 * Row types for the game's data tables. Every row carries an integer ID from TableData, and each
 * subclass adds the columns of one table. Several columns hold delimited text that other code must
 * split, and several integers are language IDs rather than text. Daily and normal task rows share
 * every column through TableTaskData and differ only in type, so each kind can sit in its own
 * dictionary.
 */
namespace DataModule
{
    /// <summary>
    /// 表格行的基类：每行按 ID 存入字典
    /// </summary>
    public class TableData
    {
        /// <summary>
        /// Key under which the row is stored; GameDataTable looks rows up by this value.
        /// </summary>
        public int ID { get; set; }
    }

    /// <summary>
    /// 宝箱：行序 = EItemQuality（木、银、金）
    /// </summary>
    public class TableBoxData : TableData
    {
        public int OpenTime { get; set; }           // 开箱所需秒数
        public string Rewards { get; set; }         // "type,value,weight;..."
    }

    /// <summary>
    /// 宝箱刷新规则：第 k 行用于第 k 个百层
    /// </summary>
    public class TableBoxRefreshData : TableData
    {
        public string RefreshRules { get; set; }    // "wooden,silver,gold,none" 权重
    }

    public class TableSignInData : TableData
    {
        public int Gold { get; set; }
        public int RewardType { get; set; }
        public int RewardValue { get; set; }
    }

    /// <summary>
    /// 任务表的行 (每日任务与普通任务同列)
    /// </summary>
    public class TableTaskData : TableData
    {
        public int TaskType { get; set; }
        public int TaskTypeSupplement { get; set; }
        public int TaskRecordType { get; set; }
        public int TaskRecordTypeSupplement { get; set; }
        public int TaskRecordNumber { get; set; }
        public int TaskDescription { get; set; }
        public int TaskRewardType { get; set; }
        public int TaskRewardValue { get; set; }
    }

    /// <summary>
    /// Empty subclass that gives daily-task rows a distinct type for their own dictionary.
    /// </summary>
    public class TableDailyTaskData : TableTaskData
    {
    }

    public class TableNormalTaskData : TableTaskData
    {
    }

    /// <summary>
    /// 任务线：普通任务 ID 的顺序
    /// </summary>
    public class TableTaskLineData : TableData
    {
        public string TaskSequence { get; set; }    // "id,id,..."
    }

    public class TableSkinTrailData : TableData
    {
        public string Name { get; set; }
        public int Price { get; set; }              // -1 = 看视频解锁
        public string IconPath { get; set; }
        public string TrailPath { get; set; }
    }

    public class TableSkinCapData : TableData
    {
        public string Name { get; set; }
        public int Price { get; set; }              // -1 = 看视频解锁
        public string IconPath { get; set; }
    }

    /// <summary>
    /// 英雄：ID = EHeroType
    /// </summary>
    public class TableHeroData : TableData
    {
        public int Name { get; set; }               // 语言 ID
        public string IconPath { get; set; }
        public int Description { get; set; }        // 语言 ID
    }
}
