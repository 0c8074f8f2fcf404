// 游戏中的枚举. Values that are cast from/to ints (tables, saves, other enums) are in the order the data uses.

#region 游戏流程
public enum EGameState
{
    /// <summary>
    /// Program.Show draws the tower only in BeforeGame, Playing, Pause and GameRevive.
    /// </summary>
    GameMain,
    GamePrepare,
    BeforeGame,
    Playing,
    Pause,
    GameRevive,
    Settlement,
    Advert,
}

public enum EGameMode
{
    Normal,
    Gold,
}

public enum EGameInterfaceJumpType
{
    GameMain,
    GameRefresh,
}

public enum EEventID
{
    GameState,
    UI_GetGem,
    Playing_CapNum,
    Playing_Money,
    Playing_RowNum,
    Playing_AddBag,
    Game_Money,
    Game_BestScore,
    EID_ChangeLanguage,
}

// saved as an int; the saved default 0 is Click
public enum EInputType
{
    Click,
    Slide,
}

// saved as an int and cast to SUIFW.Language: same order
public enum ELanguage
{
    EN,
    CN,
}

public enum EAnalyticsType
{
    TotalGameTime,
    LevelDeathHeight,
    Gain_Tail,
    Gain_Decorate,
    Gain_Hero,
    Box,
    Hits,
    Task_Daily,
    Task_Normal,
    Death,
}
#endregion

#region 角色
// None first: SetCharacterState ignores the current value, so the start value is none of the real states
public enum ECharacterState
{
    None,
    Prepare,
    Idle,
    Jump,
    Stand,
    Drop,
    Dead,
    TimeOut,
    Invincible,
}

// (EDirection)Random.Range(0, 2) picks Left or Right
public enum EDirection
{
    Left,
    Right,
    None,
}

// cast from the hero table ID
public enum EHeroType
{
    /// <summary>
    /// None takes 0, so hero table ID 1 is AddCap and 15 is ImmunitySpikeweed. Inserting a value
    /// shifts every later ID.
    /// </summary>
    None,
    AddCap,
    ExtraReviveNum,
    BackpackNum,
    PreventToxicSmog,
    StartAutoRocket,
    StartAutoMagent,
    ChargeBomb,
    ChargeRocket,
    ChargeGemBag,
    OceanStop,
    ChargeRandomProps,
    BarrierSlowDown,
    GoldDouble,
    ChargeInvincible,
    ImmunitySpikeweed,
}

public enum EHeroState
{
    Normal,
    CoolDown,
}
#endregion

#region 场景
public enum ERowType
{
    Normal,
}

public enum ESceneUpwardCheckType
{
    Ban,
    Spikeweed,
}

// cast from the task table (GainProps supplement)
public enum EPropsType
{
    /// <summary>
    /// Gem is 0 and Bag is 9 in the task table. New values belong at the end.
    /// </summary>
    Gem,
    Spikeweed,
    Cap,
    Magnet,
    Bomb,
    GemBag,
    ToxicSmog,
    Rocket,
    Box,
    Bag,
}

public enum EPropsState
{
    born,
    idle,
    activate,
    destory,
    inBag,
}

// cast from the task table (EludeBarrier supplement)
public enum EBarrierType
{
    Gear,
    Bat,
    Cannon,
    Dragon,
    Pulverizer,
}

// unActive first: a barrier does nothing until its row activates it
public enum EBarrierState
{
    unActive,
    active,
    destory,
}

public enum EBarrierState_Pulverizer
{
    getReady,
    idle,
    smashGo,
    smashBack,
    smashWait,
}

public enum EWeatherType
{
    None,
    Blow,
    Snow,
    Sand,
    NoWeather,
}

public enum EAudioType
{
    BGM,
    Brow,
    Click,
    Coin,
    Failure,
    Fall,
    Hurt,
    Jump,
    Pulverizer,
    Spring,
    BlastOff,
    GoldMode,
    OpenBox,
    ScreenShot,
    CostGold,
    Slots,
}
#endregion

#region 奖励 宝箱 任务 签到
// the box table index and the Box reward value: 0 wooden, 1 silver, 2 gold (Normal is the wooden box)
public enum EItemQuality
{
    Wooden = 0,
    /// <summary>
    /// Same value as Wooden, so 0 converted to text may give either name.
    /// </summary>
    Normal = 0,
    Silver = 1,
    Gold = 2,
}

public enum EBoxState
{
    None,
    NotOpen,
    Opening,
    CanOpen,
    AlreadyOpen,
}

// cast from the box, sign-in and wheel tables
public enum ERewardType
{
    /// <summary>
    /// Gold is 3 and Box is 4 in the tables. Reordering changes what every table row gives.
    /// </summary>
    SkinTrailer,
    SkinDecorate,
    Hero,
    Gold,
    Box,
}

public enum ERewardSource
{
    GameSettlement,
    Reward,
}

// cast from the task table
public enum ETaskType
{
    /// <summary>
    /// Table values index this order. Adding a member anywhere but the end changes the type each
    /// row gets.
    /// </summary>
    SkipStep,
    GainProps,
    EludeBarrier,
    ExistingDecorate,
    ExistingTrail,
    ExistingHero,
    GainMoney,
    OpenBox,
}

// cast from the task table
public enum ETaskRecordType
{
    OneGame,
    OneDay,
    AllTime,
    Seconds,
}

// Underway first: a new saved task is in progress
public enum ETaskState
{
    Underway,
    Completed,
    Finished,
}

public enum ETaskLogicType
{
    Normal = 0,
    /// <summary>
    /// Same value as Normal.
    /// </summary>
    NormalTask = 0,
    DailyTask = 1,
}

public enum ESignInState
{
    NotSignIn,
    CanSignIn,
    CanDouble,
    AlreadySignIn,
}
#endregion

#region UI
public enum EEditType
{
    Trail = 0,
    Cap = 1,
    /// <summary>
    /// Cap and Decorate share 1.
    /// </summary>
    Decorate = 1,
    Hero = 2,
    Box = 3,
}

public enum EEditCellStyle
{
    Lock,
    Unlock,
    Random,
    Box,
}
#endregion
