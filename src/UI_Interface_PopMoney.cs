/*
 * Fixed coin counter that animates to the saved money total whenever a Game_Money event fires.
 */
using UnityEngine;
using UnityEngine.UI;

using SUIFW;
public class UI_Interface_PopMoney : BaseUIForm
{

    /// <summary>
    /// The total the counter last animated to; the next change animates from this value.
    /// </summary>
    int _curMoney;
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.Fixed;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Pentrate;


        _curMoney = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;
        // Paired with the unregister in OnDestory, so the handler lasts as long as the form does.
        Mono_Singleton<GL_GameEvent>._instance.RegisterEvent(EEventID.Game_Money, Event_MoneyChange);    
    }
    public override void onUpdate()
    {
        
    }
    public override void Refresh()
    {
        // Sets the text directly, with no animation, and leaves _curMoney unchanged.
        int moneyTotal = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;


        Text t_coinNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");
        t_coinNum.text = moneyTotal.ToString();
    }
    public override void RefreshLanguage()
    {
    }

    public override void OnDestory()
    {
        base.OnDestory();
        Mono_Singleton<GL_GameEvent>._instance.UnregisterEvent(EEventID.Game_Money, Event_MoneyChange);

    }


    #region 

    void Event_MoneyChange(EventParam param)
    {

        int money = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;


        Text t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");
        // NumChange runs over one second on UIManager's coroutine host. Each callback writes the
        // value it receives and stores the target total in _curMoney.
        UIManager.GetInstance().ContinueCoroutine(UnityHelper.NumChange(_curMoney, money, 1, (obj) => 
        {
            if(t != null)
                t.text = obj.ToString();

            _curMoney = money;

        }));
    }
    #endregion
}
