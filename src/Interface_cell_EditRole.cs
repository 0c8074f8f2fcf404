/*
 * Draws one skin choice cell in the role editor and applies the choice when the cell is selected.
 * Refresh shows the random or lock marker for the cell's style, looks up the trail, cap or hero
 * sprite by skin id unless the cell is random, and hooks the Toggle to Toggle_Cell. On selection,
 * Toggle_Cell tells the skin manager which skin to apply, records the chosen id on the shared root
 * view and asks the root to redraw; a locked cell only hands its id to the root for preview. A
 * breathing animation runs while the cell is selected; otherwise it is stopped and the scale is
 * reset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_InterfaceCell_EditRole : MonoBehaviour
{
    /// <summary>
    /// Background sprites set on the prefab. Only _bg4 is used here, as the background of a cell
    /// with no skin data.
    /// </summary>
    public Sprite _bg1;
    public Sprite _bg2;
    public Sprite _bg3;
    public Sprite _bg4;

    /// <summary>
    /// Kept from Init so that Toggle_Cell knows the cell's style, type, skin and root.
    /// </summary>
    private Data_EditRole _data;

    public void Init(Data_EditRole data, Action clickAction = null)
    {
        _data = data;
        Refresh(_data, clickAction);
    }

    /// <summary>
    /// The style switch only ever turns markers on, so Refresh relies on the prefab starting with
    /// the random and lock markers hidden.
    /// </summary>
    public void Refresh(Data_EditRole data, Action clickAction)
    {
        Image imgContex = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_context");

        switch (data._style)
        {
            case EEditCellStyle.Random:
                Transform randImag = SUIFW.UnityHelper.FindTheChildNode(gameObject, "img_random");
                randImag.gameObject.SetActive(true);
                imgContex.color = Color.white;
                break;
            case EEditCellStyle.Lock:
                Transform lockRoot = SUIFW.UnityHelper.FindTheChildNode(gameObject, "obj_lock");
                lockRoot.gameObject.SetActive(true);
                imgContex.color = Color.white;
                break;
            case EEditCellStyle.Unlock:
                imgContex.color = Color.white;
                break;
        }

        // Random cells have no single skin to show, so the sprite lookup is skipped and the
        // content image keeps its prefab sprite.
        if (data._style != EEditCellStyle.Random)
        {
            switch (data._type)
            {
                case EEditType.Trail:
                    RefreshTrailData(data._data);                    
                    break;
                case EEditType.Cap:
                    RefreshCapData(data._data);
                    break;
                case EEditType.Hero:
                    RefreshHeroData(data._data);
                    break;
            }
        }

        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(
            (bool isSelect) =>
            {
                Toggle_Cell(isSelect, clickAction);
            });
        }

        // The cell starts deselected: the animation is off and the scale is back to one until
        // Toggle_Cell selects it.
        Anim_Breath(false);

        Image imgBG = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_bg");
        // The empty-data check reads the stored _data rather than the data argument; Init passes
        // the same object, so both agree there.
        if (_data._data == null)
        {
            imgBG.overrideSprite = _bg4;
        }
    }

    /// <summary>
    /// Replaces the content image with the trail's sprite; an unknown id or a missing node leaves
    /// the image unchanged. The cap and hero variants below do the same through their own lookups.
    /// </summary>
    private void RefreshTrailData(SSkinData skinData)
    {
        SSkinTrailData trail = Singleton<GL_SkinManager>._instance.GetTrailData(skinData._id);
        if (trail != null)
        {
            Transform tran = SUIFW.UnityHelper.FindTheChildNode(gameObject, "img_context");
            if (tran != null)
            {
                tran.GetComponent<Image>().overrideSprite = trail._sprite;
            }
        }
    }

    private void RefreshCapData(SSkinData skinData)
    {
        SSkinDecorateData decorate = Singleton<GL_SkinManager>._instance.GetDecorateData(skinData._id);
        if (decorate != null)
        {
            Transform tran = SUIFW.UnityHelper.FindTheChildNode(gameObject, "img_context");
            if (tran != null)
            {
                tran.GetComponent<Image>().overrideSprite = decorate._sprite;
            }
        }
    }

    private void RefreshHeroData(SSkinData skinData)
    {
        SSkinHeroData hero = Singleton<GL_SkinManager>._instance.GetHeroData(skinData._id);
        if (hero != null)
        {
            Transform tran = SUIFW.UnityHelper.FindTheChildNode(gameObject, "img_context");
            if (tran != null)
            {
                tran.GetComponent<Image>().overrideSprite = hero._sprite;
            }
        }
    }

    /// <summary>
    /// Setting isOn makes the Toggle raise onValueChanged when the value changes, so the listener
    /// added in Refresh runs Toggle_Cell with its callback. A cell that is already on raises
    /// nothing.
    /// </summary>
    public void SetSelect()
    {
        Toggle toggle = GetComponent<Toggle>();
        toggle.isOn = true;
    }

    public void Toggle_Cell(bool isSelect, Action action = null)
    {
        // Skins are applied only when the cell is selected and a callback is present. A deselect,
        // or a call without an action, only updates the highlight and the animation.
        if (isSelect && action != null)
        {
            switch (_data._style)
            {
                case EEditCellStyle.Random:
                    switch (_data._type)
                    {
                        case EEditType.Trail:
                            // Random passes -1 to the skin manager and then reads the manager's
                            // current index back, so the root records whichever skin the manager
                            // settled on.
                            Singleton<GL_SkinManager>._instance.RefreshSkinTrail(-1, true);
                            _data._root._curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinTrailIndex;
                            break;
                        case EEditType.Cap:
                            Singleton<GL_SkinManager>._instance.RefreshSkinDecorate(-1, true);
                            _data._root._curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinCapIndex;
                            break;
                        case EEditType.Hero:
                            Singleton<GL_SkinManager>._instance.RefreshSkinHero(-1, true, false);
                            _data._root._curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinHeroIndex;
                            break;
                    }

                    _data._root.Refresh_RoleView();
                    Debug.Log("random todo!!");
                    break;

                // Unlocked cells apply their own skin id and record that id as the root's
                // selection.
                case EEditCellStyle.Unlock:
                    switch (_data._type)
                    {
                        case EEditType.Trail:
                            Singleton<GL_SkinManager>._instance.RefreshSkinTrail(_data._data._id, true);
                            break;
                        case EEditType.Cap:
                            Singleton<GL_SkinManager>._instance.RefreshSkinDecorate(_data._data._id, true);
                            break;
                        case EEditType.Hero:
                            Singleton<GL_SkinManager>._instance.RefreshSkinHero(_data._data._id, true, false);
                            break;
                    }

                    _data._root._curSelectViewID = _data._data._id;
                    _data._root.Refresh_RoleView();
                    break;

                // Locked cells apply nothing through the skin manager; the root receives the id
                // and type so it can show the skin as a preview.
                case EEditCellStyle.Lock:

                    _data._root._curSelectViewID = _data._data._id;
                    _data._root.Refresh_RoleView_Handle(_data._data._id, _data._type);

                    break;
            }
        }

        SUIFW.UnityHelper.FindTheChildNode(gameObject, "obj_select").gameObject.SetActive(isSelect);

        Anim_Breath(isSelect);

        // The callback also runs on deselect, unlike the skin handling above.
        if (action != null)
            action();
    }

    /// <summary>
    /// Turning the Animation off halts the breathing but leaves the scale wherever it stopped, so
    /// stopping also resets the scale to one.
    /// </summary>
    private void Anim_Breath(bool b)
    {
        GetComponent<Animation>().enabled = b;
        if (!b)
            transform.localScale = Vector3.one;
    }
}

/// <summary>
/// Per-cell input. _data may be null for a cell with no skin, which Refresh marks with the _bg4
/// background.
/// </summary>
public class Data_EditRole
{
    public UI_Interface_EditRole _root;
    public SSkinData _data;
    public EEditCellStyle _style;
    public EEditType _type;
}
