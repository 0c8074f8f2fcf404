/*
 * Shows a friend ranking list filled from the Facebook view singleton. Refresh does nothing unless
 * a connection exists. Otherwise it asks the singleton to prepare its ranking data and runs a
 * coroutine that waits until IsSelfComplete, then rebuilds one cell per Data_Ranking entry. Each
 * entry gets a back reference to its cell through host. Every created cell is kept in _selfList,
 * so CellAvatorComplete can later redraw the cell whose Facebook id matches an event's data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SUIFW;
using Facebook.Unity;

public class UI_Interface_Ranking : BaseUIForm
{
    public GameObject rank_root;

    List<UI_InterfaceCell_Ranking> _selfList = new List<UI_InterfaceCell_Ranking>();
    bool _isRefresh = false;

    public override void Init()
    {
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        RigisterButtonObjectEvent("btn_back", (go) =>
        {
            CloseUIForm();
        });

        // The public field is overwritten here with the context child, which becomes the parent of
        // every cloned cell.
        rank_root = UnityHelper.FindTheChildNode(this.gameObject, "context").gameObject;
    }

    public override void onUpdate()
    {

    }

    public override void Refresh()
    {
        if (Mono_Singleton<Dz_FB_View>._instance.IsConnectFB())
        {
            Mono_Singleton<Dz_FB_View>._instance.InitRankingListData();
            UIManager.GetInstance().ContinueCoroutine(CoroutineRefresh());
        }
    }

    public override void RefreshLanguage()
    {
    }

    /// <summary>
    /// Builds a Data_Ranking from the separate values and clones the cell_rank template under
    /// rank_root. It returns null when the template is missing, and otherwise the new cell, which
    /// is null if the clone lacks the component.
    /// </summary>
    UI_InterfaceCell_Ranking InitCell(int rank, Sprite avator, string name, int score)
    {
        Transform tr = UnityHelper.FindTheChildNode(this.gameObject, "cell_rank");
        if (tr != null)
        {
            GameObject go = Instantiate(tr.gameObject);
            if (go != null)
            {
                go.transform.parent = rank_root.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.rotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                UI_InterfaceCell_Ranking cell = go.GetComponent<UI_InterfaceCell_Ranking>();
                if (cell != null)
                {
                    Data_Ranking data = new Data_Ranking();
                    data.rank = rank;
                    data.avator = avator;
                    data.name = name;
                    data.score = score;
                    cell.Init(data);
                }
                return cell;
            }
        }
        return null;
    }

    UI_InterfaceCell_Ranking InitCell(Data_Ranking data)
    {
        Transform tr = UnityHelper.FindTheChildNode(this.gameObject, "cell_rank");
        if (tr != null)
        {
            GameObject go = Instantiate(tr.gameObject);
            if (go != null)
            {
                go.transform.parent = rank_root.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.rotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                UI_InterfaceCell_Ranking cell = go.GetComponent<UI_InterfaceCell_Ranking>();
                if (cell != null)
                {
                    cell.Init(data);
                }
                return cell;
            }
        }
        return null;
    }

    /// <summary>
    /// Expects an EventParam&lt;Data_Ranking&gt;; only the first cell with an equal fbID is
    /// refreshed, and later duplicates are left as they are.
    /// </summary>
    void CellAvatorComplete(EventParam param)
    {
        EventParam<Data_Ranking> eventParam = param as EventParam<Data_Ranking>;
        Data_Ranking tempData = eventParam._param;
        for (int i = 0; i < _selfList.Count; i++)
        {
            if (_selfList[i]._data.fbID == tempData.fbID)
            {
                _selfList[i].Refresh();
                break;
            }
        }
    }
    IEnumerator CoroutineRefresh()
    {
        // Polled once per frame, so the list is built on the first frame after the Facebook view
        // reports its own data complete.
        while (!Mono_Singleton<Dz_FB_View>._instance.IsSelfComplete)
        {
            yield return null;
        }

        UnityHelper.removeChildren(rank_root);
        List<Data_Ranking> dataList = Mono_Singleton<Dz_FB_View>._instance._rankingList;
        for (int i = 0; i < dataList.Count; i++)
        {
            UI_InterfaceCell_Ranking cell = InitCell(dataList[i]);
            // cell can be null when the template or component is missing, and null is then stored
            // both here and in _selfList.
            dataList[i].host = cell;
            _selfList.Add(cell);
        }
        yield return null;
    }
}
