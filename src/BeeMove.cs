/*
 * Flies an object along a looping path around its starting local position once GoBee is called.
 * Stop puts it back and hides it but leaves the flying flag and timer set, so when it is shown
 * again it carries on from the same phase.
 */
using UnityEngine;

/// <summary>
/// 开始界面的小蜜蜂：转盘可用时飞来飞去提示玩家
/// </summary>
public class BeeMove : MonoBehaviour
{
    public float _speed = 2;            //飞行速度
    public float _range = 100;          //飞行范围
    public GameObject _clickEffect;     //点击特效（可以没有）

    private bool _isGo;
    private float _timer;
    private Vector3 _startPos;

    private void Awake()
    {
        _startPos = transform.localPosition;
    }

    private void Update()
    {
        if (_isGo)
        {
            _timer += Time.deltaTime * _speed;
            // Y runs at twice X's frequency and a quarter of its amplitude: with _range 100, X
            // spans ±100 and Y spans ±25.
            transform.localPosition = _startPos + new Vector3(Mathf.Sin(_timer) * _range, Mathf.Sin(_timer * 2) * _range * 0.25f, 0);
        }
    }

    /// <summary>
    /// 蜜蜂开始飞
    /// </summary>
    public void GoBee()
    {
        _isGo = true;
    }

    /// <summary>
    /// 蜜蜂回到原位并隐藏（再显示时继续飞）
    /// </summary>
    public void Stop()
    {
        transform.localPosition = _startPos;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 开关蜜蜂的点击特效
    /// </summary>
    public void ClickEffect(bool isOn)
    {
        if (_clickEffect != null)
        {
            _clickEffect.SetActive(isOn);
        }
    }
}
