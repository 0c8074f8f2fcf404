/*
 * Results popup shown after a game. Refresh reads the current game data from GL_CoreData to show
 * the row score with a best-record title and to count score and coins up from zero. It lists box
 * rewards outside Gold mode and offers the Double ad button only when that ad is preloaded. The
 * share flow runs Anim_ScreenShot, which fades in the saved screenshot, takes a death-moment
 * capture once, shrinks and tilts the card, then reveals ok and cancel. _isScreenShot ties the
 * two: Refresh clears it so the next share copies a fresh sprite, and the animation sets it so
 * later shares reuse the capture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SUIFW;

public class UI_Interface_Settlement : BaseUIForm
{
    float _reliveTime = 5;
    float _timer = 0;

    Image _imgCountDownTime;
    Text _goldNum;
    Text _silverNum;
    Text _woodenNum;

    public GameObject _box_root;
    GameObject _shareRoot;
    Image _screenShot;
    GameObject _root;
    GameObject root_ss;
    Text _ss_score;
    Image _ss_avator;
    GameObject _ss_frame;
    Button btn_ss_ok;
    Button btn_ss_cancel;

    public override void Init()
    {
        //当前UI窗体的属性
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;


        RigisterButtonObjectEvent("btn_doubleReward", (go) =>
        {
            Btn_DoubleReward();
        });
        // Tapping the background leaves for the main game screen through Btn_CancelMask.
        RigisterButtonObjectEvent("root", (go) =>
        {
            Btn_CancelMask();
        });
        RigisterButtonObjectEvent("btn_ss_share", (go) =>
        {
            // Runs on this form's own coroutine runner, unlike the counters started through
            // UIManager.
            StartCoroutine(Anim_ScreenShot());
            Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.ScreenShot);
        });
        RigisterButtonObjectEvent("btn_ss_ok", (go) =>
        {
            Mono_Singleton<Dz_ScreenShot>._instance.Share();
        });
        // Cancel returns from the share card to the results view without sharing.
        RigisterButtonObjectEvent("btn_ss_cancel", (go) =>
        {
            _shareRoot.SetActive(false);
            _root.SetActive(true);
        });

        _imgCountDownTime = UnityHelper.GetTheChildNodeComponetScripts<Image>(this.gameObject, "img_countDownTime");
        _goldNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_goldNum");
        _silverNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_sliverNum");
        _woodenNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_woodenNum");
        _box_root = UnityHelper.FindTheChildNode(this.gameObject, "box_root").gameObject;
        _shareRoot = UnityHelper.FindTheChildNode(this.gameObject, "shareRoot").gameObject;
        _screenShot = UnityHelper.GetTheChildNodeComponetScripts<Image>(this.gameObject, "deathMoment");
        root_ss = UnityHelper.FindTheChildNode(this.gameObject, "root_ss").gameObject;
        _ss_score = UnityHelper.GetTheChildNodeComponetScripts<Text>(root_ss, "t_score");
        _ss_avator = UnityHelper.GetTheChildNodeComponetScripts<Image>(root_ss, "img_avator");
        _ss_frame = UnityHelper.FindTheChildNode(_shareRoot, "resetSurePanel").gameObject;
        btn_ss_ok = UnityHelper.GetTheChildNodeComponetScripts<Button>(_shareRoot, "btn_ss_ok");
        btn_ss_cancel = UnityHelper.GetTheChildNodeComponetScripts<Button>(_shareRoot, "btn_ss_cancel");
        _root = UnityHelper.FindTheChildNode(this.gameObject, "root").gameObject;
    }

    public override void onUpdate()
    {
        if (_timer >= _reliveTime)
        {
        }
        _timer += Time.deltaTime;

        if (_imgCountDownTime != null)
        {
            // Fill drains from 1 at time 0 to 0 at 5 seconds; Refresh restarts it by zeroing
            // _timer.
            _imgCountDownTime.fillAmount = (_reliveTime - _timer) / _reliveTime;
        }
    }

    public override void Refresh()
    {
        _timer = 0;
        bool isBest = Singleton<GL_CoreData>._instance._curGameData._isBest;
        Transform tr = UnityHelper.FindTheChildNode(this.gameObject, "t_recordTitle");
        if(tr != null)
        {
            tr.gameObject.SetActive(isBest);
        }
        Text t_record = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_record");
        if(t_record != null)
        {
            int score = Singleton<GL_CoreData>._instance._curGameData._rowNum;
            // Counts the text up from 0 to the row score; the final value is also written directly
            // below.
            UIManager.GetInstance().ContinueCoroutine(UnityHelper.NumChange(0, score, 1, (num) =>
            {
                t_record.text = num.ToString();
            }));
            t_record.text = Singleton<GL_CoreData>._instance._curGameData._rowNum.ToString();
        }
        Text t_coin = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinReward");
        if (t_coin != null)
        {
            int moneyNum = Singleton<GL_CoreData>._instance._curGameData._moneyNum;
            UIManager.GetInstance().ContinueCoroutine(UnityHelper.NumChange(0, moneyNum, 1, (num) =>
            {
                t_coin.text = "+" + num.ToString();
            }));
        }
        // The double-reward button root is shown only when a Double ad is already preloaded.
        bool showAble = Singleton<GL_AD_Logic>._instance.PreloadAvailableAD("Double");
        Transform trAD = UnityHelper.FindTheChildNode(this.gameObject, "root_rewardBtn");
        if(trAD != null)
        {
            trAD.gameObject.SetActive(showAble);
        }

        _goldNum.text = "+ " + Singleton<GL_CoreData>._instance._curGameData._boxGoldNum;
        _silverNum.text = "+ " + Singleton<GL_CoreData>._instance._curGameData._boxSilverNum;
        _woodenNum.text = "+ " + Singleton<GL_CoreData>._instance._curGameData._boxWoodenNum;

        // Box rewards are hidden in Gold mode.
        _box_root.SetActive(Mono_Singleton<GL_Game>._instance.GameMode != EGameMode.Gold);

        // Resets the share card, so a new result starts in the results view with an unrotated card
        // and a fresh screenshot pending.
        _shareRoot.SetActive(false);
        _root.SetActive(true);
        _isScreenShot = false;
        _shareRoot.transform.eulerAngles = Vector3.zero;

        GameObject go = UnityHelper.FindTheChildNode(this.gameObject, "btn_ss_share").gameObject;
        if(go != null)
        {
            // The share button starts hidden on each Refresh.
            go.SetActive(false);
        }
    }

    public override void RefreshLanguage()
    {

    }

    void Btn_DoubleReward()
    {
        // Plays the Double ad without closing the popup.
        Singleton<GL_AD_Logic>._instance.PlayAD("Double");
        Debug.Log("reward *2!");
    }
    public void Btn_CancelMask()
    {
        Mono_Singleton<GL_Game>._instance.GameInterfaceJump(EGameInterfaceJumpType.GameMain);
        CloseUIForm();
    }

    bool _isScreenShot = false;
    IEnumerator Anim_ScreenShot()
    {
        if (!_isScreenShot)
        {
            // On the first share after Refresh, the image copies the sprite currently held by
            // Dz_ScreenShot; later shares keep the existing one.
            _screenShot.sprite = Mono_Singleton<Dz_ScreenShot>._instance._saveScreenShotImage.sprite;
        }
        CanvasGroup canvasGroup = _screenShot.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        _shareRoot.SetActive(true);
        _ss_frame.SetActive(false);
        _root.SetActive(false);
        btn_ss_ok.gameObject.SetActive(false);
        btn_ss_cancel.gameObject.SetActive(false);
        root_ss.transform.localScale = Vector3.one;
        root_ss.transform.localRotation = Quaternion.identity;
        _shareRoot.transform.eulerAngles = Vector3.zero;
        _ss_avator.sprite = Mono_Singleton<GL_Character>._instance._headObject.sprite;
        _ss_score.text = Singleton<GL_CoreData>._instance._curGameData._rowNum.ToString();


        yield return null;
        while (canvasGroup.alpha < 1)
        {
            // Alpha rises by 1 per second, so the fade takes about one second and ends once alpha
            // reaches 1.
            canvasGroup.alpha += Time.deltaTime * 1;
            yield return null;
        }
        root_ss.SetActive(true);
        _ss_frame.SetActive(true);

        if (!_isScreenShot)
        {
            // The capture is taken only once per Refresh, after the card is fully visible.
            Mono_Singleton<Dz_ScreenShot>._instance.TakeDeathMomentScreenShot();//截图
        }

        float timer = 0;
        float endT = 1f;
        RectTransform rect = root_ss.GetComponent<RectTransform>();
        float scale = 0.7f;
        float offset = 20f;
        RectTransform tr = _ss_frame.GetComponent<RectTransform>();
        // The frame fits the card at 0.7 scale, plus a 20 margin on each side and 130 extra
        // height; a 600 by 800 card gives 460 by 730.
        tr.sizeDelta = new Vector2(rect.rect.width * scale + offset * 2, rect.rect.height * scale + 130 + offset * 2);

        while (timer <= endT)
        {
            timer += Time.deltaTime;
            // timer/endT can pass 1 on the last frame, but Vector3.Lerp clamps it, so the card
            // ends exactly at 0.7 scale and -4 degrees of z rotation.
            root_ss.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(scale, scale, 0), timer / endT);
            _shareRoot.transform.eulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, -4f), timer / endT);

            yield return null;
        }
        btn_ss_ok.gameObject.SetActive(true);
        btn_ss_cancel.gameObject.SetActive(true);

        // Marks the capture done, so repeated shares skip copying and capturing until the next
        // Refresh.
        _isScreenShot = true;
    }


    public void TestAudio(string str)
    {
        Debug.Log(str);
    }
}
