/*
 * Controls the main 2D camera through the camera-follow library. Init captures the start position,
 * orthographic size and follow smoothness, which the zoom-back and shake-stop paths restore later,
 * so it must run first. RefreshFollow places the follow target for the current game state, and
 * DoUpdate tilts the camera every frame by a curve scaled by the angle from RefreshCameraRotate.
 * The remaining methods trigger screen transitions, a timed zoom-in with return, and a constant
 * shake.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GL_Camera : Mono_Singleton<GL_Camera>
{
    /// <summary>
    /// The camera follows this object; the menu and prepare states detach it and place it directly.
    /// </summary>
    [GL_Name("跟随点")]
    public GameObject _targetObject;
    [GL_Name("主界面跟随 坐标位置")]
    public Vector3 _mainPoint;

    [GL_Name("pro相机")]
    public ProCamera2D _proCamera;

    [GL_Name("相机摆动")]
    public AnimationCurve _rotationCurve;

    private Vector3 _spawnPoint;
    private float _initialOrtographicSize;
    private float _initialFollowSmoothnessX;
    private float _initialFollowSmoothnessY;

    private Transform _ownParent;

    /// <summary>
    /// Tilt scale set by RefreshCameraRotate and applied in DoUpdate.
    /// </summary>
    private float _rotationAngle;

    /// <summary>
    /// Last transition colour sent to the library, so the colour is pushed only when it switches
    /// between black and white.
    /// </summary>
    private Color _tempColor = Color.black;

    /// <summary>
    /// Zoom-in amount and duration for the first phase; _realZoomTime is the total length requested
    /// by TriggerCameraZoom.
    /// </summary>
    private float _zoomAmount = -3;
    private float _zoomTime = 1f;
    private float _realZoomTime = 0;
    private Coroutine _zoomCoroutine;

    public void Init()
    {
        _spawnPoint = transform.position;
        _initialOrtographicSize = Camera.main.orthographicSize;
        _initialFollowSmoothnessX = _proCamera.HorizontalFollowSmoothness;
        _initialFollowSmoothnessY = _proCamera.VerticalFollowSmoothness;
        _ownParent = this.transform.parent;
    }

    public void RefreshCameraRotate(int rowNumer)
    {
        if (rowNumer == 0)
        {
            _rotationAngle = 0;
        }
        else
        {
            // e.g. row 300 gives 300/600·15 = 7.5 and row 600 gives 15; the value keeps growing
            // past row 600.
            _rotationAngle = rowNumer / 600f * 15f;
        }
    }

    public void DoUpdate(float dt)
    {
        float rota = _rotationCurve.Evaluate(Singleton<GL_CoreData>._instance._theGameTime);
        // The curve value times the angle gives the z rotation; with an angle of 0 the camera
        // stays level. This overwrites the rotation every call.
        transform.eulerAngles = Vector3.forward * rota * _rotationAngle;
    }

    /// <summary>
    /// 刷新相机位置
    /// </summary>
    public void RefreshFollow(EGameState state)
    {
        switch (state)
        {
            // 在主界面跟随时
            case EGameState.GameMain:
                {
                    // Detached first so that setting the world position is not moved by a parent.
                    _targetObject.transform.parent = null;
                    _targetObject.transform.position = _mainPoint;

                    RefreshCameraPosition(_spawnPoint);

                    break;
                }
            case EGameState.GamePrepare:
                {
                    _targetObject.transform.parent = null;
                    _targetObject.transform.position = Mono_Singleton<GL_Character>._instance._gameStartPoint;
                    // Level for the start; DoUpdate sets the rotation again on its next call.
                    transform.eulerAngles = Vector3.zero;
                   
                    break;
                }
            case EGameState.BeforeGame:
                {
                    GL_Tools.TransformMakeZero(_targetObject.transform, Mono_Singleton<GL_Character>._instance.transform);
                    break;
                }
            case EGameState.Playing:
                break;
            case EGameState.Pause:
                break;
            case EGameState.GameRevive:
                break;
            case EGameState.Settlement:
                break;
            case EGameState.Advert:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Detaching stops the target moving with the object it was attached to.
    /// </summary>
    public void StopFollow()
    {
        _targetObject.transform.parent = null;
    }

    /// <summary>
    /// 重新刷新相机位置
    /// </summary>
    /// <param name="point"></param>
    public void RefreshCameraPosition(Vector3 point)
    {
        _proCamera.MoveCameraInstantlyToPosition(_spawnPoint);
    }

    #region 动画

    /// <summary>
    /// 转场动画效果
    /// </summary>
    /// <param name="isEnter">进入或退出</param>
    public void TriggerCameraTransition(bool isEnter)
    {
        if (_tempColor != Color.black)
        {
            _tempColor = Color.black;
            ProCamera2DTransitionsFX.Instance.BackgroundColorEnter = Color.black;
            ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
        }
        if (isEnter)
        {
            ProCamera2DTransitionsFX.Instance.TransitionEnter();
        }
        else
        {
            ProCamera2DTransitionsFX.Instance.TransitionExit();
        }
    }

    public void TriggerCameraWhiteScreen()
    {
        if (_tempColor != Color.white)
        {
            _tempColor = Color.white;
            ProCamera2DTransitionsFX.Instance.BackgroundColorEnter = Color.white;
            ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
        }

        ProCamera2DTransitionsFX.Instance.TransitionEnter();
    }

    /// <summary>
    /// 相机拉近拉远
    /// </summary>
    public void TriggerCameraZoom(float time)
    {
        _realZoomTime = time;
        // A new call cancels any zoom coroutine still pending and restarts the sequence.
        if (_zoomCoroutine != null) StopCoroutine(_zoomCoroutine);
        _zoomCoroutine = StartCoroutine(CameraZoom());
    }

    public void TriggerCameraZoomRemain(float time = 1f)
    {
        if (_zoomCoroutine != null) StopCoroutine(_zoomCoroutine);
        // The difference between the captured size and the current half height, e.g. 5 − 4 = 1.
        // Calling this also cancels a running CameraZoom.
        float spawnHeight = _initialOrtographicSize - _proCamera.ScreenSizeInWorldCoordinates.y / 2;
        _proCamera.Zoom(spawnHeight, time, EaseType.EaseInOut);
    }

    IEnumerator CameraZoom()
    {
        // Timeline: zoom by -3 over 1 s, wait 1.2 s in total, then return over the remaining time.
        // E.g. time 3 gives a 1.8 s return, and a time under 1.2 gives a negative duration.
        _proCamera.Zoom(_zoomAmount, _zoomTime, EaseType.EaseInOut);

        yield return new WaitForSeconds(_zoomTime);

        yield return new WaitForSeconds(0.2f);

        TriggerCameraZoomRemain(_realZoomTime - 0.2f - _zoomTime);
    }

    public void TriggerCameraConstantShake(bool set)
    {
        if (set)
        {
            // Zero smoothness keeps the camera locked to the target while shaking; stopping
            // restores the smoothness values captured in Init and fades out over 0.3 s.
            _proCamera.HorizontalFollowSmoothness = 0;
            _proCamera.VerticalFollowSmoothness = 0;

            string shakepreset = "RocketShake";
            ProCamera2DShake.Instance.ConstantShake(shakepreset);
        }
        else
        {
            _proCamera.HorizontalFollowSmoothness = _initialFollowSmoothnessX;
            _proCamera.VerticalFollowSmoothness = _initialFollowSmoothnessY;

            ProCamera2DShake.Instance.StopConstantShaking(0.3f);
        }
    }


    /// <summary>
    /// 镜头抖动
    /// </summary>
    public void TriggerCameraShake()
    {
        string shakepreset = "GeneralEventsShake";
    }

    #endregion

}
