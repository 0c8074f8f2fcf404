/*
 * Drives the game loop and its state machine. Start loads the data tables, initialises the systems
 * in a fixed order, applies the saved sound switches and enters GameMain. Update ticks the shared
 * systems every frame, and ticks the character, input, scene, camera and timers only in the states
 * that need them. Changing GameState runs ChangeState's entry actions and then broadcasts the new
 * state through GL_GameEvent, while resuming from pause bypasses those actions. The death, revive
 * and settlement calls check the current state before moving on.
 */
using SUIFW;
using UnityEngine;

/// <summary>
/// 游戏主控: 启动, 各系统更新, 游戏状态切换
/// </summary>
public class GL_Game : Mono_Singleton<GL_Game>
{
    //金币关时间(秒)
    public float _goldTime = 30f;

    /// <summary>
    /// Created in Start; after that, Update, ClearInput and the GamePrepare entry read its buffered
    /// inputs.
    /// </summary>
    [HideInInspector]
    public GL_Input _input;

    private EGameState _gameState;
    /// <summary>
    /// State to restore when GamePause(false) leaves Pause.
    /// </summary>
    private EGameState _pauseState;
    private EGameMode _gameMode;
    //准备阶段计时 (主角入场 1.5 秒)
    private float _prepareTimer;
    /// <summary>
    /// Counts down from _goldTime in gold mode; it is set only by OpenGoldMode and stops at zero.
    /// </summary>
    private float _goldTimer;
    /// <summary>
    /// Guards FirstGuideLoadAD so the ad list is preloaded once per instance.
    /// </summary>
    private bool _isLoadAD;

    //首次引导后预加载的广告
    private readonly string[] _adList = { "GoldenMode", "Revive", "Double", "DoubleSign", "UnlockSkin", "Update", "Gift" };

    public EGameState GameState
    {
        get { return _gameState; }
        set
        {
            // Assigning the current state does nothing, so entry actions and the state event do
            // not repeat.
            if (value == _gameState)
            {
                return;
            }
            ChangeState(value);
        }
    }

    public EGameMode GameMode
    {
        get { return _gameMode; }
    }

    private void Start()
    {
        //读表
        _ = DataModule.DataModuleManager._instance;

        // The sound switches are applied only after GL_Scene_Refresh.Init, because BGMOnOff(true)
        // looks up a clip through GL_Scene_Refresh and reads this object's game mode.
        Singleton<GL_SceneData>._instance._controlMode = FindObjectOfType<Dz_Scene_ControlMode>();
        Mono_Singleton<GL_BoxSystem>._instance.Init();
        Mono_Singleton<GL_Character>._instance.Init();
        Singleton<GL_CoreData>._instance.Init();
        Mono_Singleton<GL_Camera>._instance.Init();
        Mono_Singleton<GL_Scene_Refresh>._instance.Init();
        Mono_Singleton<GL_AudioPlayback>._instance.AudioOnOff(Singleton<GL_CoreData>._instance.AudioOn);
        Mono_Singleton<GL_AudioPlayback>._instance.BGMOnOff(Singleton<GL_CoreData>._instance.BGMAudioOn);
        // Created before the first state change, because the GamePrepare entry and ClearInput
        // dereference it.
        _input = new GL_Input();

        ChangeState(EGameState.GameMain);

        // Ads are preloaded here only for returning players; on a first game only a later call to
        // FirstGuideLoadAD does it.
        if (Singleton<GL_CoreData>._instance._isFirstGame)
        {
            UIManager.GetInstance().ShowUIForms("UserPolicy");
        }
        else
        {
            FirstGuideLoadAD();
        }
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        // These four systems tick in every state, including GameMain and Pause.
        Singleton<GL_CoreData>._instance.DoUpdate(dt);
        Mono_Singleton<GL_BoxSystem>._instance.DoUpdate(dt);
        Singleton<GL_TaskSystem>._instance.DoUpdate(dt);
        Mono_Singleton<Gl_EffectManager>._instance.DoUpdate(dt);

        GL_Character character = Mono_Singleton<GL_Character>._instance;
        // Pause, GameMain, GameRevive and Settlement match neither branch, so the character, input
        // and scene freeze in those states.
        if (_gameState == EGameState.GamePrepare)
        {
            character.DoUpdate(dt, _input._inputInfo);
            _prepareTimer += dt;
            // The state moves to BeforeGame after 1.5 seconds of entry; at 60 fps that is about
            // the 91st frame.
            if (_prepareTimer > 1.5f)
            {
                GameState = EGameState.BeforeGame;
            }
        }
        else if (_gameState == EGameState.BeforeGame || _gameState == EGameState.Playing)
        {
            // Input is polled in BeforeGame too, so the first tap both starts play and stays
            // buffered for the character in the same frame.
            _input.DoUpdate(dt);
            //第一次操作, 开始游戏
            if (_gameState == EGameState.BeforeGame && _input._inputInfo.GetInput() != EDirection.None)
            {
                GameState = EGameState.Playing;
            }
            character.DoUpdate(dt, _input._inputInfo);

            if (_gameState == EGameState.Playing)
            {
                Singleton<GL_SceneData>._instance.DoUpdate(dt);
                Mono_Singleton<Dz_Scene_Ocean>._instance.DoUpdate(dt);
                Mono_Singleton<GL_Camera>._instance.DoUpdate(dt);
                // Game time accumulates only while Playing, not during prepare, revive or pause.
                Singleton<GL_CoreData>._instance._theGameTime += dt;

                if (_gameMode == EGameMode.Gold)
                {
                    GoldUpdate(dt);
                }
            }
        }
    }

    /// <summary>
    /// 金币关倒计时, 时间到主角超时 (2秒后由主角进入结算)
    /// </summary>
    private void GoldUpdate(float dt)
    {
        _goldTimer -= dt;
        if (_goldTimer <= 0)
        {
            _goldTimer = 0;
            GL_Character character = Mono_Singleton<GL_Character>._instance;
            // This runs on every Playing frame after expiry, so the guard stops TimeOut from being
            // set again or from overriding Dead.
            if (character.CharacterState != ECharacterState.TimeOut && character.CharacterState != ECharacterState.Dead)
            {
                character.SetCharacterState(ECharacterState.TimeOut);
            }
        }
    }

    private void ChangeState(EGameState value)
    {
        // lastState is captured before it is overwritten so that the Playing entry can tell a
        // fresh start from a revive.
        EGameState lastState = _gameState;
        _gameState = value;

        GL_Character character = Mono_Singleton<GL_Character>._instance;
        switch (value)
        {
            // Returning to the menu resets the mode to Normal and stops any rocket run before the
            // start form is shown again.
            case EGameState.GameMain:
                StopRun();
                _gameMode = EGameMode.Normal;
                Mono_Singleton<Dz_Scene_Ocean>._instance.BeforeInit();
                Mono_Singleton<GL_WeatherControl>._instance.ClearWeather();
                Mono_Singleton<GL_Camera>._instance.RefreshFollow(EGameState.GameMain);
                Mono_Singleton<GL_AudioPlayback>._instance.BGM_Refresh();
                UIManager.GetInstance().ShowUIForms("Start");
                break;
            case EGameState.GamePrepare:
                StopRun();
                _prepareTimer = 0;
                _input._inputInfo.Clear();
                // Each prepare starts new game data; in gold mode a gold scene is built and the
                // timer set by OpenGoldMode is kept.
                Singleton<GL_CoreData>._instance.StartNewGame();
                character._hero.GamePrepare();
                character.RefreshSkinColor();
                if (_gameMode == EGameMode.Gold)
                {
                    Mono_Singleton<GL_Scene_Refresh>._instance.RefreshGoldMode();
                }
                else
                {
                    Mono_Singleton<GL_Scene_Refresh>._instance.SceneRefresh(null);
                }
                //已是准备状态时也要重新准备
                if (character.CharacterState == ECharacterState.Prepare)
                {
                    character.SetCharacterState(ECharacterState.Idle);
                }
                character.SetCharacterState(ECharacterState.Prepare);
                Mono_Singleton<GL_Camera>._instance.RefreshFollow(EGameState.GamePrepare);
                Mono_Singleton<Dz_Scene_Ocean>._instance.BeforeInit();
                Mono_Singleton<GL_AudioPlayback>._instance.BGM_Refresh();
                UIManager.GetInstance().ShowUIForms("Gaming");
                break;
            case EGameState.BeforeGame:
                Mono_Singleton<GL_Camera>._instance.RefreshFollow(EGameState.BeforeGame);
                character.SetCharacterState(ECharacterState.Idle);
                character._hero.GameStart();
                break;
            case EGameState.Playing:
                // The ocean is initialised only on the move from BeforeGame; a revive from
                // GameRevive keeps it, and a revive while already Playing changes no state at all.
                if (lastState == EGameState.BeforeGame)
                {
                    Mono_Singleton<Dz_Scene_Ocean>._instance.Init();
                }
                break;
            case EGameState.GameRevive:
                UIManager.GetInstance().ShowUIForms("Relive");
                break;
            case EGameState.Settlement:
                Singleton<GL_CoreData>._instance.GameDataSettlement();
                UIManager.GetInstance().ShowUIForms("Settlement");
                break;
            default:
                break;
        }

        // Every entry is broadcast after its entry actions, including Pause and states that have
        // no actions.
        Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.GameState, new EventParam<EGameState>(value));
    }

    /// <summary>
    /// 离开一局: 停止火箭
    /// </summary>
    private void StopRun()
    {
        GL_Character character = Mono_Singleton<GL_Character>._instance;
        // The constant camera shake is switched off only when the character is Invincible, but
        // StopBlast is called in every case.
        if (character.CharacterState == ECharacterState.Invincible)
        {
            Mono_Singleton<GL_Camera>._instance.TriggerCameraConstantShake(false);
        }
        character.StopBlast();
    }

    public void GamePause(bool set)
    {
        if (set)
        {
            // Pausing twice keeps the first saved state, so resuming does not return to Pause.
            if (_gameState == EGameState.Pause)
            {
                return;
            }
            _pauseState = _gameState;
            GameState = EGameState.Pause;
        }
        else if (_gameState == EGameState.Pause)
        {
            //恢复暂停前的状态, 不重新执行切换
            _gameState = _pauseState;
            // The event is still sent so that listeners see the restored state.
            Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.GameState, new EventParam<EGameState>(_gameState));
        }
    }

    public void GameInterfaceJump(EGameInterfaceJumpType type)
    {
        if (type == EGameInterfaceJumpType.GameMain)
        {
            UIManager.GetInstance().CloseUIForms("Gaming");
            GameState = EGameState.GameMain;
        }
        else
        {
            // Any type other than GameMain restarts a normal-mode round; if the game is already in
            // GamePrepare, the setter ignores it.
            _gameMode = EGameMode.Normal;
            GameState = EGameState.GamePrepare;
        }
    }

    public void OpenGoldMode()
    {
        _gameMode = EGameMode.Gold;
        // The mode and timer are set before the state change because the GamePrepare entry reads
        // _gameMode to build the gold scene.
        _goldTimer = _goldTime;
        GameState = EGameState.GamePrepare;
    }

    public float GetGoldTime()
    {
        return _goldTimer;
    }

    public GL_Audio PlayAudio(EAudioType type)
    {
        GL_Audio audio = Mono_Singleton<GL_Scene_Refresh>._instance.GetAudioClip(type);
        return Mono_Singleton<GL_AudioPlayback>._instance.PlayAudio(audio);
    }

    public void StepRefresh_Specific(GL_Scene_Step step, EPropsType type)
    {
        Mono_Singleton<GL_Scene_Refresh>._instance.StepRefreshProps(step, type);
    }

    public Dz_Cannon_Bullet CreateBullet()
    {
        return Mono_Singleton<GL_Scene_Refresh>._instance.CreateBullet();
    }

    public void ClearInput()
    {
        _input._inputInfo.Clear();
    }

    /// <summary>
    /// 主角死亡: 英雄额外复活 / VIP复活, 否则复活界面, 否则结算
    /// </summary>
    public void CharacterDead()
    {
        // Ignored outside Playing, so repeated death reports during revive or settlement do
        // nothing.
        if (_gameState != EGameState.Playing)
        {
            return;
        }
        SCurrentGameData data = Singleton<GL_CoreData>._instance._curGameData;
        // Free revives are tried first, and short-circuiting means CheckVipRevive runs only when
        // CheckExtraRevive is false.
        if (data.CheckExtraRevive() || data.CheckVipRevive())
        {
            CharacterRevive();
        }
        else if (data.CheckRevive())
        {
            GameState = EGameState.GameRevive;
        }
        else
        {
            StartSettlement();
        }
    }

    public void CharacterRevive()
    {
        // The character revives before the state change; coming from GameRevive this re-enters
        // Playing without reinitialising the ocean.
        Mono_Singleton<GL_Character>._instance.CharacgerReviveSucceed();
        GameState = EGameState.Playing;
    }

    public void StartSettlement()
    {
        // Settlement is reachable only from Playing or GameRevive, so it cannot run twice.
        if (_gameState != EGameState.Playing && _gameState != EGameState.GameRevive)
        {
            return;
        }
        GameState = EGameState.Settlement;
    }

    public void FirstGuideLoadAD()
    {
        if (_isLoadAD)
        {
            return;
        }
        // Set before the loop so that each listed ad is requested once.
        _isLoadAD = true;
        foreach (var item in _adList)
        {
            Singleton<GL_AD_Logic>._instance.PreloadAvailableAD(item);
        }
    }
}
