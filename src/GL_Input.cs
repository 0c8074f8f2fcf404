/*
 * Turns mouse or touch presses into queued left or right jumps. In click mode each press chooses a
 * side by which half of the screen it lands on. Otherwise a press records its start point, and its
 * release counts as a swipe when it has moved far enough horizontally. SInputInfo keeps the queue
 * in arrival order for the character to read and remove.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 操作输入: 点击屏幕左/右半边, 或左右滑动, 转换为跳跃方向
/// </summary>
public class GL_Input
{
    public SInputInfo _inputInfo = new SInputInfo();

    //滑动的最小距离(像素)
    private float _slideDistance = 50f;
    private bool _isSlide;
    private Vector3 _slideStartPos;

    public void DoUpdate(float dt)
    {
        if (Singleton<GL_CoreData>._instance._inputType == EInputType.Click)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A press exactly at the midpoint counts as Right.
                _inputInfo.AddInput(Input.mousePosition.x < Screen.width / 2f ? EDirection.Left : EDirection.Right);
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                _isSlide = true;
                _slideStartPos = Input.mousePosition;
            }
            if (_isSlide && Input.GetMouseButtonUp(0))
            {
                _isSlide = false;
                float dis = Input.mousePosition.x - _slideStartPos.x;
                // With the 50-pixel threshold, a release 49 pixels away is dropped, and one 60
                // pixels to the left queues Left.
                if (Mathf.Abs(dis) >= _slideDistance)
                {
                    _inputInfo.AddInput(dis < 0 ? EDirection.Left : EDirection.Right);
                }
            }
        }
    }
}

/// <summary>
/// 缓存的输入方向, 跳跃中的输入在落地后执行
/// </summary>
public class SInputInfo
{
    private List<EDirection> _inputList = new List<EDirection>();

    public EDirection GetInput()
    {
        if (_inputList.Count == 0)
        {
            return EDirection.None;
        }
        return _inputList[0];
    }

    public void RemoveInput()
    {
        if (_inputList.Count != 0)
        {
            _inputList.RemoveAt(0);
        }
    }

    public void AddInput(EDirection dir)
    {
        _inputList.Add(dir);
    }

    public void Clear()
    {
        _inputList.Clear();
    }
}
