/*
 * Draws one prop upgrade row: the prop icon picked by prop type, a row of level pips, an upgrade
 * button priced in money, and a tip popup. Init wires the tip, tip-mask and upgrade buttons and
 * then calls Refresh. Refresh lays out the pips from the current level, the max level and the
 * boost flag, then updates the button and the tip text. The tip popup is the btn_tipMask node; the
 * tip button shows it and clicking the mask itself hides it.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class UI_InterfaceCell_PropsUpgrade : MonoBehaviour
{
    /// <summary>
    /// Public and set by Init; Refresh does nothing while it is null.
    /// </summary>
    public Data_Props _data;

    /// <summary>
    /// Icons assigned on the prefab. Refresh maps each prop type to one of them, and a type not in
    /// the switch leaves the icon with a null override.
    /// </summary>
    public Sprite pathCap;
    public Sprite pathBoost;
    public Sprite pathMask;
    public Sprite pathMagnet;
    public Sprite pathGemBag;
    public Sprite pathBomb;
    public Sprite pathBackpack;

    public void Init(Data_Props data)
    {
        _data = data;

        Button btn_tip = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_tip");
        if (btn_tip != null)
        {
            btn_tip.onClick.AddListener(Btn_Tip);
        }

        Button btn_upgrade = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_upgrade");
        if (btn_upgrade != null)
        {
            btn_upgrade.onClick.AddListener(Btn_Upgrade);
        }

        Button btn_tipMask = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_tipMask");
        if (btn_tipMask != null)
        {
            btn_tipMask.onClick.AddListener(Btn_TipMask);
        }
        Refresh();
    }

    private void Refresh()
    {
        if (_data != null)
        {
            Sprite path = null;
            switch (_data._type)
            {
                case EPropsType.Bag:
                    path = pathBackpack;
                    break;
                case EPropsType.Bomb:
                    path = pathBomb;
                    break;
                case EPropsType.Cap:
                    path = pathCap;
                    break;
                case EPropsType.GemBag:
                    path = pathGemBag;
                    break;
                case EPropsType.Magnet:
                    path = pathMagnet;
                    break;
                case EPropsType.ToxicSmog:
                    path = pathMask;
                    break;
                case EPropsType.Rocket:
                    path = pathBoost;
                    break;
            }
            Image img_prop = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_prop");
            img_prop.overrideSprite = path;

            Image img_boost = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_boost");

            Transform upgradeRoot = UnityHelper.FindTheChildNode(gameObject, "upgrade_root");
            if (upgradeRoot != null)
            {
                bool isCurLvUpgrade = false;
                // Each child of upgrade_root is one level pip. Pips below _lv are filled, and when
                // boosting, the first pip at or past _lv shows the boost marker. Later pips up to
                // _maxLv - 1 stay empty, the pip at _maxLv stays shown only when a boost pip was
                // placed, and the rest are hidden.
                for (int i = 0; i < upgradeRoot.childCount; i++)
                {
                    // Every pip is activated first, so pips hidden by an earlier Refresh come back
                    // before the level checks decide again.
                    upgradeRoot.GetChild(i).gameObject.SetActive(true);

                    if (i < _data._lv)
                    {
                        SetLv(upgradeRoot.GetChild(i).gameObject, true, false);
                    }
                    else 
                    {
                        // Example with six pips, _lv 2, _maxLv 4 and boost on: pips 0 and 1 are
                        // filled, pip 2 shows the boost, pip 3 is empty, pip 4 is shown empty
                        // because the boost used a slot, and pip 5 is hidden. Without boost, pips
                        // 2 and 3 are empty and pips 4 and 5 are hidden.
                        if (_data._isBoost && !isCurLvUpgrade)
                        {
                            SetLv(upgradeRoot.GetChild(i).gameObject, true, true);
                            isCurLvUpgrade = true;
                        }
                        else
                        {
                            if (i < _data._maxLv)
                            {
                                SetLv(upgradeRoot.GetChild(i).gameObject, false, false);
                            }
                            else if(i == _data._maxLv && isCurLvUpgrade)
                            {
                                SetLv(upgradeRoot.GetChild(i).gameObject, false, false);
                            }
                            else 
                            {
                                upgradeRoot.GetChild(i).gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            Refresh_BtnUpgrade();
            Refresh_Tip();
        }
    }

    /// <summary>
    /// Opening the tip only shows the mask node, whose text Refresh_Tip has already filled.
    /// </summary>
    private void Btn_Tip()
    {
        Transform btn_tipMask = UnityHelper.FindTheChildNode(gameObject, "btn_tipMask");
        if (btn_tipMask != null)
        {
            btn_tipMask.gameObject.SetActive(true);
        }
        Debug.Log("tip!!!");
    }

    private void Btn_TipMask()
    {
        Transform btn_tipMask = UnityHelper.FindTheChildNode(gameObject, "btn_tipMask");
        if (btn_tipMask != null)
        {
            btn_tipMask.gameObject.SetActive(false);
        }
    }

    private void Btn_Upgrade()
    {
    }

    private void Refresh_Tip()
    {
        Transform btn_tipMask = UnityHelper.FindTheChildNode(gameObject, "btn_tipMask");
        if (btn_tipMask != null)
        {
            Text t_tip = UnityHelper.GetTheChildNodeComponetScripts<Text>(btn_tipMask.gameObject, "t_tip");
            t_tip.text = _data._tips;
        }
    }

    private void Refresh_BtnUpgrade()
    {
        Button btn_upgrade = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_upgrade");

        Transform img_max = UnityHelper.FindTheChildNode(gameObject, "img_max");
        // At or above max level, the button is disabled and the max badge is shown, and the price
        // text and coin icon are left as they were.
        bool b_max = _data._lv >= _data._maxLv ? true : false;
        img_max.gameObject.SetActive(b_max);
        if (b_max)
        {
            btn_upgrade.interactable = false;
            return;
        }

        // The button is enabled only when the player's total money covers the price. For example,
        // 90 money against a price of 100 disables the button and shows the silver icon.
        bool b = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney >= _data._money ? true : false;
        btn_upgrade.interactable = b;

        Text t_value = UnityHelper.GetTheChildNodeComponetScripts<Text>(btn_upgrade.gameObject, "t_value");
        t_value.text = _data._money.ToString();

        Image img_icon_silver = UnityHelper.GetTheChildNodeComponetScripts<Image>(btn_upgrade.gameObject, "img_icon_silver");
        img_icon_silver.gameObject.SetActive(!b);
    }

    /// <summary>
    /// isUpgrade hides the empty-level image and isBoost shows the boost image; the boost pip
    /// passes true for both.
    /// </summary>
    private void SetLv(GameObject parent, bool isUpgrade, bool isBoost)
    {
        Transform img_unLv = UnityHelper.FindTheChildNode(parent, "img_unLv");
        img_unLv.gameObject.SetActive(!isUpgrade);

        Transform img_boost = UnityHelper.FindTheChildNode(parent, "img_boost");
        img_boost.gameObject.SetActive(isBoost);
    }
}

/// <summary>
/// Level state for one prop. _lv and _maxLv drive both the pips and the max check, and _money is
/// the upgrade price shown on the button.
/// </summary>
public class Data_Props
{
    public EPropsType _type;
    public int _maxLv;
    public int _lv;
    public int _money;
    public bool _isBoost;
    public string _tips;
    public UI_Interface_PropsUpgrade _root;
}
