/*
 * Shows a fill bar for the current hero's charge, visible only when the hero has one of five
 * charge abilities. Awake finds the bar, Init decides visibility, and Update polls the rate every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

/// <summary>
/// 游戏界面上蓄力型英雄的充能条
/// </summary>
public class UI_Gaming_ChargeBar : MonoBehaviour
{
    private Image _fill;

    private void Awake()
    {
        // Expects a child named "fill" with an Image.
        _fill = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "fill");
    }

    /// <summary>
    /// 只有蓄力型英雄才显示
    /// </summary>
    public void Init()
    {
        GL_Hero hero = GL_Character._instance._hero;
        // The bar is shown if any one of the five charge flags is set.
        bool isCharge = hero._isChargeBomb || hero._isChargeGemBag || hero._isChargeRocket || hero._isChargeRandomProps || hero._isChargeInvincible;
        gameObject.SetActive(isCharge);
    }

    private void Update()
    {
        // Image.fillAmount is clamped to the 0 to 1 range, so a rate outside it shows as empty or
        // full.
        _fill.fillAmount = GL_Character._instance._hero.UI_ChargeRate();
    }
}
