/*
 * Props upgrade page that shows the coin total and a boost button with its countdown. Refresh
 * redraws the money and boost state and registers a Game_Money listener, which Hiding removes.
 * RefreshBoost sets isUpdate while a boost is active, and onUpdate then rewrites the countdown
 * every frame until the boost ends. CreatePropCell clones a template cell under _context and fills
 * it with level, cost, type and boost data.
 */
using UnityEngine;
using UnityEngine.UI;

using SUIFW;
public class UI_Interface_PropsUpgrade : BaseUIForm
{


    /// <summary>
    /// True while the countdown text needs updating every frame. RefreshBoost sets it, and onUpdate
    /// clears it when the boost ends.
    /// </summary>
    [HideInInspector] public bool isUpdate = false;


    public  Transform _context;     //道具相;

    public  Text _boostTime;       //增幅剩余时间
 
    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForms_Type = UIFormType.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        this.RigisterButtonObjectEvent("btn_back", (go) =>
        {
            Btn_Back();
        });

        this.RigisterButtonObjectEvent("btn_boost", (go) =>
        {
            Btn_Boost();
        });

        // Replaces any inspector value with the child named t_boost.
        _boostTime = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_boost");

    }




    #region  事件

    private void Btn_Back()
    {
        CloseUIForm();
    }

    private void Btn_Boost()
    {
        OpenUIForm("Boost");
        Debug.Log("boost");
    }


    #endregion

    #region  刷新

    private void Refresh_Money()
    {
        Text t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");
        if (t != null)
            t.text = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney.ToString();
    }

    public void Refresh_PropsList()
    {
    }

    /// <summary>
    /// 创建道具cell，返回道具cell的comp
    /// </summary>
    private UI_InterfaceCell_PropsUpgrade CreatePropCell(int lv, int maxLv, int money, EPropsType type)
    {
        
        // The template cell to clone; if it is not found, the method returns null.
        Transform cellTr = UnityHelper.FindTheChildNode(this.gameObject, "cell_propUpgrade");


        if (cellTr != null)
        {
            GameObject cell = GameObject.Instantiate(cellTr.gameObject);
            if (cell != null)
            {
                // Setting the parent keeps the world position, so position, rotation and scale are
                // reset right after.
                cell.transform.parent = _context.transform;
                cell.transform.localPosition = Vector3.zero;
                cell.transform.rotation = Quaternion.identity;
                cell.transform.localScale = Vector3.one;


                UI_InterfaceCell_PropsUpgrade propUpCell = cell.GetComponent<UI_InterfaceCell_PropsUpgrade>();
                if (propUpCell != null)
                {
                    Data_Props dataProps = new Data_Props();
                    dataProps._lv = lv;
                    dataProps._maxLv = maxLv;
                    dataProps._money = money;
                    dataProps._type = type;
                    dataProps._isBoost = IsBoost();
                    dataProps._root = this;

                    // Each listed type maps to a fixed number from 1 to 7 passed to Show; any
                    // other type leaves _tips at its default.
                    switch (type)
                    {
                        case EPropsType.Bag:
                            dataProps._tips = this.Show(1);
                            break;
                        case EPropsType.Bomb:
                            dataProps._tips = this.Show(2);
                            break;
                        case EPropsType.Cap:
                            dataProps._tips = this.Show(3);
                            break;
                        case EPropsType.GemBag:
                            dataProps._tips = this.Show(4);
                            break;
                        case EPropsType.Magnet:
                            dataProps._tips = this.Show(5);
                            break;
                        case EPropsType.Rocket:
                            dataProps._tips = this.Show(6);
                            break;
                        case EPropsType.ToxicSmog:
                            dataProps._tips = this.Show(7);
                            break;
                        default:
                            break;
                    }
                    propUpCell.Init(dataProps);
                }

                // Can be null if the clone lacks the cell component.
                return propUpCell;
            }
        }
        return null;
    }
    #endregion




    private bool IsBoost()
    {
        // Zero seconds left still counts as boosting; only a negative value means there is no
        // boost.
        return Singleton<GL_CoreData>._instance._boostRemainSecond >= 0;
    }

    private void RefreshBoost()
    {

        //boost按钮
        Button btn_boost = UnityHelper.GetTheChildNodeComponetScripts<Button>(this.gameObject, "btn_boost");
        // Boost cannot be started again while one is running.
        btn_boost.interactable = !IsBoost();

        //灰黑背景
        isUpdate = IsBoost();

        Transform t;
        t = UnityHelper.FindTheChildNode(this.gameObject, "img_boost_gray");
        t.gameObject.SetActive(isUpdate);


        // When idle, the label reads BOOST in brown. While boosting it turns gray, and onUpdate
        // writes the remaining time into it.
        if (!IsBoost())
        {
            _boostTime.text = "BOOST";
            _boostTime.color = new Color(86f/ 255f, 41f / 255f, 26f / 255f, 255f / 255f);
        }
        else
        {

            _boostTime.color = new Color(66f / 255f, 66f/ 255f, 66f / 255f, 255f / 255f);


        }
    }

    private void Event_GetMoney(EventParam eventParam)
    {
        // The event must carry an EventParam<int>, or this cast yields null. The counter runs from
        // total minus that value up to total over half a second; for example, 500 and 120 count
        // from 380 to 500.
        int cost = (eventParam as EventParam<int>)._param;

        int total = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;

        Text t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");
        if (t != null)
        {
            UIManager.GetInstance().ContinueCoroutine(UnityHelper.NumChange(total-cost, total, 0.5f, (obj) =>
            {
                t.text = obj.ToString();
            }));
        }



    }






    public override void Refresh()
    {
        this.Refresh_Money();
        this.Refresh_PropsList();
        this.RefreshBoost();

        // Each Refresh adds one registration, which the unregister in Hiding must balance.
        Mono_Singleton<GL_GameEvent>._instance.RegisterEvent(EEventID.Game_Money, Event_GetMoney);


    }
    public override void RefreshLanguage()
    {
    }

    public override void OnDestory()
    {
        base.OnDestory();

    }

    public override void Hiding()
    {
        base.Hiding();

        Mono_Singleton<GL_GameEvent>._instance.UnregisterEvent(EEventID.Game_Money, Event_GetMoney);
    }


    #region 公共方法




    public override void onUpdate()
    {
        if (!isUpdate)
            return;
        if (IsBoost())
        {
            if (_boostTime != null)
            {
                int remainSecond = Singleton<GL_CoreData>._instance.GetBoostRemainSecond();
                _boostTime.text = UnityHelper.GetSecondString(remainSecond);
            }
        }
        else
        {


            // Updates stop here, but the text and colour stay as they are until RefreshBoost runs
            // again.
            isUpdate = false;

        }
    }


    #endregion



}
