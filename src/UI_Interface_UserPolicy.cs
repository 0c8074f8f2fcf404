/*
 * Runs the user-policy popup with two pages: a consent page holding the play button and two
 * checkboxes, and a policy text page reached through a link and left through a back button.
 * Refresh always returns to the consent page with both checkboxes set. Each checkbox press flips
 * its flag, swaps its on and off images and rechecks the play button, which is enabled only while
 * both flags are true. Play then triggers the game's first-guide ad loading and closes the popup.
 */
using UnityEngine;
using SUIFW;
using UnityEngine.UI;

public class UI_Interface_UserPolicy : BaseUIForm
{
    /// <summary>
    /// Consent flags for the two checkboxes; both must be true to play.
    /// </summary>
    private bool _ppBool;
    private bool _dataBool;

    #region CallBack
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        RigisterButtonObjectEvent("btn_play", (go) => { Btn_Play(); });
        RigisterButtonObjectEvent("btn_back", (go) => { Btn_Back(); });
        RigisterButtonObjectEvent("btn_c1", (go) => { Btn_PrivatePolicy(); });
        RigisterButtonObjectEvent("btn_c2", (go) => { Btn_PP(); });
        RigisterButtonObjectEvent("btn_c3", (go) => { Btn_Data(); });
    }

    public override void onUpdate()
    {
        
    }

    public override void Refresh()
    {
        RefreshPage(true);
        _ppBool = true;
        _dataBool = true;
        Refresh_PlayBtn();
    }

    public override void RefreshLanguage()
    {

    }
    #endregion

    #region XXXX

    private void RefreshPage(bool isPage1)
    {
        // The two pages and their buttons are toggled as pairs so only one page and its own button
        // show.
        Transform Page1 = UnityHelper.FindTheChildNode(gameObject, "Page1");
        Transform Page2 = UnityHelper.FindTheChildNode(gameObject, "Page2");
        Page1.gameObject.SetActive(isPage1);
        Page2.gameObject.SetActive(!isPage1);
        UnityHelper.FindTheChildNode(gameObject, "btn_play").gameObject.SetActive(isPage1);
        UnityHelper.FindTheChildNode(gameObject, "btn_back").gameObject.SetActive(!isPage1);
    }

    private void Btn_Play()
    {
        // The first-guide ad load is started before the popup closes.
        GL_Game._instance.FirstGuideLoadAD();
        CloseUIForm();
    }

    private void Btn_Back()
    {
        RefreshPage(true);
    }

    private void Btn_PrivatePolicy()
    {
        RefreshPage(false);
    }


    private void Refresh_PlayBtn()
    {
        Button btn = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "btn_play");
        if (_ppBool && _dataBool)
        {
            btn.interactable = true;
        }
        else
        {
            btn.interactable = false;
        }
    }

    /// <summary>
    /// Toggles the first consent and keeps its images and the play button in step with it.
    /// </summary>
    private void Btn_PP()
    {
        _ppBool = !_ppBool;
        Transform btn = UnityHelper.FindTheChildNode(gameObject, "btn_c2");
        UnityHelper.FindTheChildNode(btn.gameObject, "img_on").gameObject.SetActive(_ppBool);
        UnityHelper.FindTheChildNode(btn.gameObject, "img_off").gameObject.SetActive(!_ppBool);
        Refresh_PlayBtn();
    }

    private void Btn_Data()
    {
        _dataBool = !_dataBool;
        Transform btn = UnityHelper.FindTheChildNode(gameObject, "btn_c3");
        UnityHelper.FindTheChildNode(btn.gameObject, "img_on").gameObject.SetActive(_dataBool);
        UnityHelper.FindTheChildNode(btn.gameObject, "img_off").gameObject.SetActive(!_dataBool);
        Refresh_PlayBtn();
    }
    #endregion
}
