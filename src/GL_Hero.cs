/*
 * Holds the chosen hero's passive flags and the charge meter used by charge-type heroes. Assigning
 * HeroType runs Clear, then sets the flag for the new type; charge types also get a charge rate, a
 * drain rate and a cooldown length. For charge types, each JumpStep adds charge and DoUpdate
 * drains it while the character is idle. A full meter calls ChargeTrigger, which enters CoolDown
 * and releases a prop or triggers invincibility; DoUpdate then counts the cooldown down and maps
 * it back onto the meter. GameStart spawns start-of-game props for the two start types.
 */
using System.Collections.Generic;
using UnityEngine;

public class GL_Hero
{
    public bool _isStartAutoRocket = false;
    public bool _isAutoMagent = false;
    public int _backpackNum = 0;
    public bool _isBarrierSlowDown = false;
    public int _curCapNum = 1;
    public int _maxCapNum = 2;
    public int _extraReviveNum = 0;
    public bool _isGoldDouble = false;
    public bool _isChargeGemBag = false;
    public bool _isChargeBomb = false;
    public bool _isChargeRocket = false;
    public bool _isOceanStop = false;
    public bool _isChargeRandomProps = false;
    public bool _isChargeInvincible = false;
    public bool _isImmunitySpikeweed = false;
    public bool _isPreventToxicSmog = false;

    private EHeroType _heroType = EHeroType.None;

    private float _maxChargeValue = 100;
    /// <summary>
    /// Each JumpStep adds _addChargeValue * _chargeRate. For example, ChargeBomb's rate of 1.2 adds
    /// 6, so the 17th step reaches 102, clamps to 100 and fires.
    /// </summary>
    private float _addChargeValue = 5;
    private float _expendChargeValue = 15;
    /// <summary>
    /// Clear does not reset these three, so they keep the values set for the last charge type.
    /// </summary>
    private float _chargeRate = 1;
    private float _expendRate = 1;
    private float _remainTime = 3;
    private float _curChargeValue;
    private float _cdTimer;
    private EHeroState _heroState;

    private List<EPropsType> _randomList = new List<EPropsType>();
    public GL_Hero()
    {
        // _heroType starts as None, so this assignment goes through the setter, and AddCap raises
        // the caps to 2 and 3.
        RehreshHero(EHeroType.AddCap);

        _randomList.Add(EPropsType.Magnet);
        _randomList.Add(EPropsType.Bomb);
        _randomList.Add(EPropsType.GemBag);
        _randomList.Add(EPropsType.ToxicSmog);
        _randomList.Add(EPropsType.Rocket);
    }

    public void Clear()
    {
        _isStartAutoRocket = false;
        _isAutoMagent = false;
        _backpackNum = 0;
        _isBarrierSlowDown = false;
        _curCapNum = 1;
        _maxCapNum = 2;
        _extraReviveNum = 0;
        _isGoldDouble = false;
        _isChargeGemBag = false;
        _isChargeBomb = false;
        _isChargeRocket = false;
        _isOceanStop = false;
        _isChargeRandomProps = false;
        _isChargeInvincible = false;
        _isImmunitySpikeweed = false;
        _isPreventToxicSmog = false;
    }

    /// <summary>
    /// 更新英雄状态
    /// </summary>
    /// <param name="type">Hero type.</param>
    public void RehreshHero(EHeroType type)
    {
        HeroState = EHeroState.Normal;
        _curChargeValue = 0;
        // The setter ignores a repeat of the current type, so flags and caps are left as they are.
        HeroType = type;
    }

    /// <summary>
    /// 游戏重置
    /// </summary>
    public void GamePrepare() 
    {
        // Unlike RehreshHero, this leaves the hero type and its flags untouched.
        HeroState = EHeroState.Normal;
        _curChargeValue = 0;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void GameStart() 
    {
        if (_heroType == EHeroType.StartAutoRocket)
        {
            // The rocket's level is set between born and activate, and the game is switched to
            // Playing right after.
            GL_Scene_Props rocet = Mono_Singleton<GL_Scene_Refresh>._instance.RefreshRocket_Special();
            rocet.State = EPropsState.born;
            rocet._propsLevel = 1;
            rocet.State = EPropsState.activate;
            Mono_Singleton<GL_Game>._instance.GameState = EGameState.Playing;
        }
        else if(_heroType == EHeroType.StartAutoMagent)
        {
            GL_Scene_Props magent = Mono_Singleton<GL_Scene_Refresh>._instance.GetPrefabByType(EPropsType.Magnet);
            magent.State = EPropsState.born;
            magent._propsLevel = 1;
            Mono_Singleton<GL_Character>._instance.PropsRelease(magent);
        }
    }

    /// <summary>
    /// 主角每步执行一次
    /// </summary>
    public void JumpStep() 
    {
        // A cooling hero gains no charge from steps.
        if (HeroState == EHeroState.CoolDown)
            return;

        //施法型只能冷却
        if (_heroType == EHeroType.ChargeBomb || _heroType == EHeroType.ChargeGemBag || _heroType == EHeroType.ChargeRocket || _heroType == EHeroType.ChargeRandomProps)
        {
            _curChargeValue += _addChargeValue * _chargeRate;
            if (_curChargeValue >= _maxChargeValue)
            {
                _curChargeValue = _maxChargeValue;
                ChargeTrigger();
            }
        }
        else if (_heroType == EHeroType.ChargeInvincible)
        {
            // Charge builds only on steps taken while the character's _invincibleTimer is exactly
            // 0.
            if (Mono_Singleton<GL_Character>._instance._invincibleTimer == 0)
            {
                _curChargeValue += _addChargeValue * _chargeRate;
                if (_curChargeValue >= _maxChargeValue)
                {
                    _curChargeValue = _maxChargeValue;
                    ChargeTrigger();
                }
            }
        }
    }

    /// <summary>
    /// 英雄逻辑
    /// </summary>
    public void DoUpdate(float dt)
    {
        // Only charge types have a meter to drain or a cooldown to count.
        if (_heroType == EHeroType.ChargeBomb || _heroType == EHeroType.ChargeGemBag || _heroType == EHeroType.ChargeRocket || _heroType == EHeroType.ChargeRandomProps || _heroType == EHeroType.ChargeInvincible)
        {
            if (HeroState == EHeroState.Normal)
            {
                if (Mono_Singleton<GL_Character>._instance.CharacterState == ECharacterState.Idle)
                {
                    // Drains only while the character is idle; for example, ChargeBomb loses 15 *
                    // 0.3 = 4.5 per second, floored at 0.
                    _curChargeValue -= _expendChargeValue * _expendRate * dt;
                    if (_curChargeValue < 0)
                        _curChargeValue = 0;
                }
            }
            else if (HeroState == EHeroState.CoolDown)
            {
                _cdTimer -= dt;
                if (_cdTimer <= 0)
                {
                    HeroState = EHeroState.Normal;
                    _cdTimer = 0;
                }

                // Shows the remaining cooldown on the meter. For example, ChargeRocket with 2 of 5
                // seconds left shows 40, and the meter reads 0 once the cooldown ends.
                _curChargeValue = (_cdTimer / _remainTime) * _maxChargeValue;
            }
        }
    }

    /// <summary>
    /// 获取UI上当前状态条的显示比率
    /// </summary>
    /// <returns>The charge rate.</returns>
    public float UI_ChargeRate() 
    {
        // Gives a fraction from 0 to 1, since every path keeps _curChargeValue between 0 and the
        // maximum.
        return _curChargeValue / _maxChargeValue;
    }

	/// <summary>
	/// 蓄力型英雄触发类型
	/// </summary>
	private void ChargeTrigger() {
        // Entering CoolDown first copies _remainTime into _cdTimer through the setter and stops
        // JumpStep from charging; the invincible branch below also returns after this.
        HeroState = EHeroState.CoolDown;

        EPropsType type;
        switch (_heroType)
        {
            case EHeroType.ChargeBomb:
                type = EPropsType.Bomb;
                break;
            case EHeroType.ChargeRocket:
                type = EPropsType.Rocket;
                break;
            case EHeroType.ChargeGemBag:
                type = EPropsType.GemBag;
                break;
            case EHeroType.ChargeRandomProps:
                // The integer overload excludes the count, so any of the five listed props can be
                // picked.
                type = _randomList[Random.Range(0, _randomList.Count)];
                break;
			case EHeroType.ChargeInvincible:
				Mono_Singleton<GL_Character>._instance.TriggerChargeInvincible ();
				return;
            default:
                return;
        }

        // The prop is marked born and handed to the character to release.
        GL_Scene_Props props = Mono_Singleton<GL_Scene_Refresh>._instance.GetPrefabByType(type);
        props.State = EPropsState.born;
        Mono_Singleton<GL_Character>._instance.PropsRelease(props);
    }

    public EHeroType HeroType
    {
        set
        {
            // Re-selecting the same type returns here, so AddCap's bonus is not applied twice.
            if (_heroType == value)
                return;
            // Clear first resets the caps to 1 and 2, so AddCap ends at 2 and 3 instead of
            // stacking.
            Clear();
            switch (value)
            {
                case EHeroType.AddCap:
                    {
                        _curCapNum++;
                        _maxCapNum++;
                        break;
                    }
                case EHeroType.ExtraReviveNum:
                    {
                        _extraReviveNum = 1;
                        break;
                    }
                case EHeroType.BackpackNum:
                    {
                        _backpackNum = 1;
                        break;
                    }
                case EHeroType.PreventToxicSmog:
                    {
                        _isPreventToxicSmog = true;
                        break;
                    }
                case EHeroType.StartAutoRocket:
                    {
                        _isStartAutoRocket = true;
                        break;
                    }
                case EHeroType.StartAutoMagent:
                    {
                        _isAutoMagent = true;
                        break;
                    }
                case EHeroType.ChargeBomb:
                    {
                        _isChargeBomb = true;
                        // ChargeBomb: 6 charge per step, 4.5 drained per idle second, 1 second
                        // cooldown.
                        _chargeRate = 1.2f;
                        _expendRate = 0.3f;
                        _remainTime = 1.0f;
                        break;
                    }
                case EHeroType.ChargeRocket:
                    {
                        _isChargeRocket = true;
                        // ChargeRocket: 5.5 per step, 6 drained per idle second, 5 second
                        // cooldown.
                        _chargeRate = 1.1f;
                        _expendRate = 0.4f;
                        _remainTime = 5.0f;
                        break;
                    }
                case EHeroType.ChargeGemBag:
                    {
                        _isChargeGemBag = true;
                        // ChargeGemBag: 4 per step, 1.05 drained per idle second, 2 second
                        // cooldown.
                        _chargeRate = 0.8f;
                        _expendRate = 0.07f;
                        _remainTime = 2.0f;
                        break;
                    }
                case EHeroType.OceanStop:
                    {
                        _isOceanStop = true;
                        break;
                    }
                case EHeroType.ChargeRandomProps:
                    {
                        _isChargeRandomProps = true;
                        // ChargeRandomProps: 4.5 per step, 3 drained per idle second, 1.5 second
                        // cooldown.
                        _chargeRate = 0.9f;
                        _expendRate = 0.2f;
                        _remainTime = 1.5f;
                        break;
                    }
                case EHeroType.BarrierSlowDown:
                    {
                        _isBarrierSlowDown = true;
                        break;
                    }
                case EHeroType.GoldDouble:
                    {
                        _isGoldDouble = true;
                        break;
                    }
				case EHeroType.ChargeInvincible:
					{
                        _isChargeInvincible = true;
                        // ChargeInvincible: 5 per step, 4.5 drained per idle second, 8 second
                        // cooldown.
                        _chargeRate = 1.0f;
                        _expendRate = 0.3f;
                        _remainTime = 8.0f;
                        break;
					}
                case EHeroType.ImmunitySpikeweed:
                    {
                        _isImmunitySpikeweed = true;
                        break;
                    }
                default:
                    break;
            }
            _heroType = value;
        }
        get
        {
            return _heroType;
        }
    }

    public EHeroState HeroState
    {
        set
        {
            // Assigning the current state is ignored, so _cdTimer is set only on entering
            // CoolDown.
            if (value == _heroState)
                return;
            _heroState = value;

            if (value == EHeroState.CoolDown)
            {
                _cdTimer = _remainTime;
            }
        }
        get
        {
            return _heroState;
        }
    }

}
