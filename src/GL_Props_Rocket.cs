/*
 * Drives a rocket prop that carries the character forward a number of rows. On activation it
 * clears spikes, other rockets and row barriers around the target row, then picks the first
 * passable step in that row as the landing point. After that, DoUpdate runs a small state machine
 * (init, launch, done). Init fixes the start and end positions and the flight time. Launch moves
 * the character a fraction of the way each frame and advances the game's row counter one row at a
 * time. Done ends the rocket effect and destroys the prop.
 */
using UnityEngine;

public class GL_Props_Rocket : GL_Scene_Props
{
    /// <summary>
    /// Set only at the end of Activate, so DoUpdate does nothing before the launch even while the
    /// state is already activate.
    /// </summary>
    private bool isLaunch;
    private GL_Scene_Step endStep;
    /// <summary>
    /// Number of rows the rocket covers, read from the prop table at _propsLevel in Activate; the
    /// init step reuses it as the curve input and as the divisor for the time spent per row.
    /// </summary>
    private int changeLayer;

    [Header("x飞行层数，y飞行时间")]
    public AnimationCurve timeCurve;

    #region 飞行参数
    /// <summary>
    /// Private flight phase, separate from the base prop state; Init_Self resets it to init so the
    /// positions are recaptured on the first launch frame.
    /// </summary>
    private Rocket_State rocket_State;

    private Vector3 startPos;
    private Vector3 endPos;
    private float timer;
    private float allTimer;
    private float stepLength;
    private float _stepLength;
    /// <summary>
    /// Rows already added to the game's row counter during this flight, compared each frame with
    /// the rows the elapsed time allows.
    /// </summary>
    private int _tempRow;
    private int _passedRows;
    #endregion
    protected override void Init_Self()
    {
        _propsLevel = 0;
        rocket_State = Rocket_State.init;
        timer = 0;
        _tempRow = 0;
        // The object stays hidden until the idle state; the Idle override here only calls
        // SetActive(true) and does not run the base Idle.
        gameObject.SetActive(false);
    }
    public override bool DoUpdate(float dt)
    {
        // Every other state, and the time before launch, falls through to return true, which keeps
        // the prop in the update loop.
        if (_state == EPropsState.activate && isLaunch)
        {
            switch (rocket_State)
            {
                case Rocket_State.init:
                    {
                        // Start position is read on the first update after launch, not in
                        // Activate, so any movement between the two calls is included.
                        startPos = GL_Character._instance.transform.position;
                        GL_Character._instance.transform.eulerAngles = Vector3.zero;     
                        // Needs Activate to have found a passable step in the target row; endStep
                        // is null otherwise.
                        endPos = endStep.gameObject.transform.position;                       
                        allTimer = timeCurve.Evaluate(Mono_Singleton<Dz_Data_Props>._instance.GetPropValueByLv(EPropsType.Rocket, _propsLevel));
                        // Seconds of flight per row; for example 20 rows with a curve value of 2
                        // seconds gives 0.1 seconds per row.
                        stepLength = allTimer / changeLayer;
                        _stepLength = stepLength;
                        rocket_State = Rocket_State.launch;
                        break;
                    }
                case Rocket_State.launch:
                    {
                        // The done check happens on the frame after the timer reaches allTimer, so
                        // the last lerp frame has already placed the character at endPos.
                        if (timer >= allTimer)
                        {
                            rocket_State = Rocket_State.done;
                        }
                        else
                        {
                            timer += dt;

                            // Whole rows the elapsed time covers; with 0.1 seconds per row, a
                            // timer of 0.35 gives 3, and if _tempRow was 1 the next line adds 2
                            // rows at once.
                            _passedRows = (int)(timer / stepLength);
                            // Row changes stop at changeLayer - 1, so this path adds at most one
                            // row fewer than the flight length.
                            if (_tempRow != _passedRows && _passedRows < changeLayer)
                            {
                                GL_CoreData._instance._curGameData.ChangeRowNum(_passedRows - _tempRow);
                                _tempRow = _passedRows;
                            }
                            // Vector3.Lerp clamps t to 0..1, so a last frame where timer
                            // overshoots allTimer still ends exactly on endPos.
                            GL_Character._instance.transform.position = Vector3.Lerp(startPos, endPos, timer / allTimer);
                        }
                    }
                    break;
                case Rocket_State.done:
                    GL_Character._instance.TriggerRocket(false);
                    // Setting destory runs Destory through the base State setter; returning false
                    // then tells the caller this prop is finished.
                    State = EPropsState.destory;
                    return false;
                default:
                    break;
            }
        }
        return true;
    }
    protected override void Activate()
    {
        Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.Spring);
        //如果当前格子上有道具或者障碍
        endStep = null;
        // Same table lookup as the init step, so the row count and the curve input always match.
        changeLayer = Mono_Singleton<Dz_Data_Props>._instance.GetPropValueByLv(EPropsType.Rocket, _propsLevel);
        // Target row; for example, with the current row at 10 and 20 rows to go, the loop below
        // scans rows 29 to 33 and the landing row is 30.
        int _endRow = GL_CoreData._instance._curGameData._rowNum + changeLayer;
        // Scans one row before the target and three after it, five rows in all, so the landing
        // area is clear of hazards.
        for (int j = _endRow - 1; j <= _endRow + 3; j++)
        {
            GL_Scene_Row _row = GL_SceneData._instance.GetRowByNumber(j);
            for (int k = 0; k < _row._stepInfos.Length; k++)
            {
                GL_Scene_Step _step = _row._stepInfos[k];
                if (_step == null)
                { continue; }
                if (_step._props != null)
                {
                    // Only spikes and rockets are removed; other prop types on these steps stay.
                    if (_step._props._propsType == EPropsType.Spikeweed || _step._props._propsType == EPropsType.Rocket)
                    {
                        _step.SetProps(null);
                    }
                }
                GL_Scene_Row _rowNow = _step._ownRow;
                if (_rowNow != null)
                {
                    // The barrier belongs to the row, so only the first step of a row finds it;
                    // later steps see null and skip this.
                    if (_rowNow._barrier != null)
                    {
                        _rowNow._barrier.Resource_Destory();
                        _rowNow._barrier = null;
                    }
                }
                // Only the first passable step in the target row becomes the landing point; steps
                // in the other scanned rows are just cleared.
                if(j == _endRow && endStep == null && _step != null && _step._isPassage)
                {
                    endStep = _step;
                }
            }
        }
        // Registered with the character before isLaunch is set, so the character's effect list
        // holds the rocket from its first flying frame.
        GL_Character._instance.Props_AddEffectList(this);
        isLaunch = true;
        GL_Character._instance.TriggerRocket(true);

    }
    protected override void Destory()
    {
        base.Destory();
    }
    protected override void Idle()
    {
        gameObject.SetActive(true);
    }


    private enum Rocket_State
    {
        init,
        launch,       
        done
    }
}
