/*
 * Plain data: a _rewardCompensation above zero shows a "+N" line, and action runs after the
 * BoxReward form closes.
 */
using System;
using UnityEngine;

/// <summary>
/// "BoxReward" 窗体显示的奖励，关闭窗体时执行 action
/// </summary>
public class Data_Reward
{
    public EItemQuality _boxType;
    public int _rewardCompensation;
    public ERewardType _rewardType;
    public Sprite _sprite;
    public int _value;
    public Action action;
}
