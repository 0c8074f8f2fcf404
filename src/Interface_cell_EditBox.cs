/*
 * Drives one box slot in a list of boxes. Init caches the child widgets, wires the slot's Toggle
 * and draws the slot from its Data_EditBox. Refresh picks sprites from the box quality and shows a
 * tip or a timer from the box state. While a box is opening, Update rewrites the countdown every
 * frame from the entity's remaining seconds; when time runs out it flips the box to openable and
 * redraws. Selecting a slot writes its index into the shared root view and asks the root to redraw
 * the role view. Refresh must run before Update formats time, because Refresh loads the unit
 * suffixes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Interfacecell_EditBox : MonoBehaviour
{
    /// <summary>
    /// Holds the box entity (null for an empty slot), the slot index and the root view whose
    /// sprites and selection state this cell reads and writes.
    /// </summary>
    private Data_EditBox _data;

    private Image _imgBG;
    private Image _imgBox;

    private GameObject _objSelect;
    private GameObject _objTip;

    private Text _tOpenTime;
    private Text _tTip;

    /// <summary>
    /// Refresh sets this only for the opening state, and it gates all countdown work in Update.
    /// </summary>
    private bool isOpening;
    /// <summary>
    /// Localized unit suffixes appended to the numbers in the countdown text; they are filled at
    /// the end of Refresh.
    /// </summary>
    private string s_min;
    private string s_sec;
    private string s_hour;

    public void Init(Data_EditBox data, bool isSelect = false, Action clickAction = null)
    {
        _data = data;

        // 获取节点
        _imgBG = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_bg");
        _imgBox = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_context");
        _objSelect = SUIFW.UnityHelper.FindTheChildNode(gameObject, "obj_select").gameObject;
        _objTip = SUIFW.UnityHelper.FindTheChildNode(gameObject, "obj_tip").gameObject;
        _tOpenTime = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_time");
        _tTip = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_tip");

        // The listener forwards every toggle change with the caller's clickAction, so later user
        // clicks run the same selection path as the initial selection below.
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(
            (bool select) =>
            {
                Toggle_Cell(select, clickAction);
            });
        }

        if (isSelect)
        {
            // Initial selection runs Toggle_Cell without the action and calls clickAction
            // separately. It then sets the toggle without notifying, so the listener does not fire
            // and repeat both the selection and the callback.
            Toggle_Cell(true);
            if (clickAction != null)
                clickAction();
            toggle.SetIsOnWithoutNotify(true);
        }

        // A negative index makes the slot non-interactive, so the user can't select it.
        if (_data.index < 0)
        {
            GetComponent<Toggle>().interactable = false;
        }

        Refresh();
    }

    private void Refresh()
    {
        // A slot with no entity is drawn as empty: it gets the empty background, and the box
        // image, tip and timer are hidden.
        if (_data.entity != null)
        {
            switch (_data.entity.BoxType)
            {
                case EItemQuality.Gold:
                    _imgBG.overrideSprite = _data.root._box_goldBG;
                    _imgBox.overrideSprite = _data.root._box_gold;
                    break;
                case EItemQuality.Silver:
                    _imgBG.overrideSprite = _data.root._box_silverBG;
                    _imgBox.overrideSprite = _data.root._box_silver;
                    break;
                case EItemQuality.Wooden:
                    _imgBG.overrideSprite = _data.root._box_woodBG;
                    _imgBox.overrideSprite = _data.root._box_wood;
                    break;
            }

            UGUI_AutoTextWidth autoText = _tTip.GetComponent<UGUI_AutoTextWidth>();

            switch (_data.entity.BoxState)
            {
                case EBoxState.CanOpen:
                    _objTip.SetActive(true);
                    _tTip.text = SUIFW.LanguageMgr.GetInstance().ShowText(414);
                    // The tip text has just changed, so the width component is re-run before its
                    // size is copied onto the tip background; this keeps the background as wide as
                    // the new text.
                    autoText.Awake();
                    _objTip.GetComponent<RectTransform>().sizeDelta = _tTip.GetComponent<RectTransform>().sizeDelta;
                    _tOpenTime.gameObject.SetActive(false);
                    isOpening = false;
                    break;
                case EBoxState.NotOpen:
                    _objTip.SetActive(true);
                    _tTip.text = SUIFW.LanguageMgr.GetInstance().ShowText(415);
                    autoText.Awake();
                    _objTip.GetComponent<RectTransform>().sizeDelta = _tTip.GetComponent<RectTransform>().sizeDelta;
                    _tOpenTime.gameObject.SetActive(false);
                    isOpening = false;
                    break;
                // Opening hides the tip and shows the timer, and Update fills the timer text from
                // then on.
                case EBoxState.Opening:
                    _objTip.SetActive(false);
                    _tOpenTime.gameObject.SetActive(true);
                    isOpening = true;
                    break;
                // An already-open box keeps whatever tip and timer visibility it had.
                case EBoxState.AlreadyOpen:
                    break;
            }
        }
        else
        {
            _imgBG.overrideSprite = _data.root._box_emptyBG;
            _imgBox.gameObject.SetActive(false);
            _objTip.gameObject.SetActive(false);
            _tOpenTime.gameObject.SetActive(false);
        }

        s_min = SUIFW.LanguageMgr.GetInstance().ShowText(411);
        s_sec = SUIFW.LanguageMgr.GetInstance().ShowText(412);
        s_hour = SUIFW.LanguageMgr.GetInstance().ShowText(413);
    }

    private void Update()
    {
        if (isOpening)
        {
            // Remaining seconds are read fresh each frame from the entity; this cell does not
            // count them down itself.
            int secTotal = _data.entity._uiShowTime;

            // When time runs out, the box is switched to openable and redrawn. That hides the
            // timer and clears isOpening, so this block stops on later frames, and the EditRole
            // form is shown.
            if (secTotal <= 0)
            {
                _data.entity.BoxState = EBoxState.CanOpen;
                isOpening = false;
                Refresh();

                SUIFW.UIManager.GetInstance().ShowUIForms("EditRole");
            }

            // Example: 3725 seconds gives hour 1 and min (3725 - 3600) / 60 = 2, shown as 1 and 2
            // with hour and minute suffixes. 125 seconds shows only 2 minutes, dropping the 5
            // seconds. 45 seconds has no whole minute, so it shows 45 with the second suffix.
            int hour = secTotal / (60 * 60);
            int min = (secTotal - hour * 60 * 60) / 60;
            if (hour <= 0)
            {
                if (min > 0)
                {
                    _tOpenTime.text = min + s_min;
                }
                else
                {
                    int sec = (secTotal % 60);
                    _tOpenTime.text = sec + s_sec;
                }
            }
            else
            {
                _tOpenTime.text = hour + s_hour + min + s_min;
            }
        }
    }

    public void Toggle_Cell(bool isSelect, Action action = null)
    {
        // The root's selected id is overwritten with this slot's index on deselect as well as on
        // select; only a select redraws the role view and runs the action.
        _data.root._curSelectViewID = _data.index;

        _objSelect.gameObject.SetActive(isSelect);
        if (isSelect)
            _data.root.Refresh_RoleView();

        if (action != null && isSelect)
            action();
    }
    
}

/// <summary>
/// Per-slot input handed to Init. The cell keeps this reference and writes the entity's state back
/// through it when a countdown ends.
/// </summary>
public class Data_EditBox
{
    public GL_Box entity;
    public int index;
    public UI_Interface_EditRole root;
}
