/*
 * Revive popup with a countdown: watching the Revive ad closes it, while tapping the background or
 * letting the timer run out starts settlement and closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

public class UI_Interface_Relive : BaseUIForm
{
    public float _reliveTime = 5;
    float _timer = 0;

    Image _imgCountDownTime;

    public override void Init()
    {
        //当前UI窗体的属性
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;


        RigisterButtonObjectEvent("btn_relive", (go) =>
        {
            Btn_Relive();
        });
        RigisterButtonObjectEvent("root", (go) =>
        {
            Btn_CancelMask();
        });

        _imgCountDownTime = UnityHelper.GetTheChildNodeComponetScripts<Image>(this.gameObject, "img_countDownTime");
    }
    public override void onUpdate()
    {
        // The check runs before the increment, so with _reliveTime 5, settlement starts on the
        // first frame after the timer has passed 5 seconds.
        if (_timer >= _reliveTime)
        {
            Btn_CancelMask();
        }
        _timer += Time.deltaTime;

        if (_imgCountDownTime != null)
        {
            // Fill drains from 1 to 0; at 2 seconds of 5 it is 0.6. _reliveTime must be positive
            // for this division.
            _imgCountDownTime.fillAmount = (_reliveTime - _timer) / _reliveTime;
        }
    }


    public override void Refresh()
    {
        _timer = 0;
    }

    public override void RefreshLanguage()
    {
    }

    public override void Hiding()
    {
        base.Hiding();
    }

    void Btn_Relive()
    {
        Singleton<GL_AD_Logic>._instance.PlayAD("Revive");
        CloseUIForm();
    }
    void Btn_CancelMask()
    {
        Debug.Log("cancel");
        Mono_Singleton<GL_Game>._instance.StartSettlement();
        CloseUIForm();
        
    }
}
