/*
 * Lets the player browse and pick hero skins, cap decorations and trails, and manage reward boxes.
 * Init wires button names to handlers and caches child nodes. Refresh re-reads the active tab,
 * rebuilds its list through the matching Btn_ tab method, redraws the preview and updates the
 * ad-availability flags. RefreshRoleGroup clones template cells into _context or _context_box, and
 * each cell calls back into Refersh_BtnStyle to show the buy, unlock, open or trial button for
 * that cell. The shared fields _curType and _curSelectViewID tell the buy and box handlers what to
 * act on, so a tab method must run before them.
 */
using SUIFW;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;



public class UI_Interface_EditRole : BaseUIForm {
    /// <summary>
    /// Starts on the hero tab, so the first Refresh builds the hero list unless another tab was
    /// chosen earlier.
    /// </summary>
    private EEditType _curType = EEditType.Hero;
    /// <summary>
    /// Parent for cloned skin cells (hero, cap, trail), while _context_box is the parent for box
    /// cells; RefreshRoleGroup clears and toggles these two.
    /// </summary>
    public GameObject _context;
    public GameObject _context_box;
    [HideInInspector]
    public int _curSelectViewID;
    private GameObject _root_box;
    private GameObject _root_decorate;
    /// <summary>
    /// Holds the list reference the box system exposed when Init ran, so indexing it with
    /// _curSelectViewID matches the index passed to the box system calls.
    /// </summary>
    private List<GL_Box> _boxList;
    //箱子的图片
    public Sprite _box_gold;
    public Sprite _box_silver;
    public Sprite _box_wood;

    public Sprite _box_goldBG;
    public Sprite _box_silverBG;
    public Sprite _box_woodBG;

    public Sprite _box_emptyBG;
    //打开
    private GameObject _btnBox_open;
    //点击解锁
    private GameObject _btnBox_unlock;
    //广告解锁
    private GameObject _btnBox_opening;
    //购买
    private GameObject _btnBuy;
    //题目提示
    private GameObject _headQuestion;
    //试用英雄
    private GameObject _btnHeroTrial;
    private Text t_desc;
    private Text t_name;

    /// <summary>
    /// Set on each Refresh from PreloadAvailableAD: isLoadBoxAD decides whether the ad-unlock box
    /// button can appear, and isLoadHeroTrialAD decides whether the trial button is clickable.
    /// </summary>
    private bool isLoadBoxAD;
    private bool isLoadHeroTrialAD;
    public UI_Interface_EditRole() {
    }

    /// <summary>
    /// Must run before Refresh: it fills the cached button, text and root fields that the refresh
    /// and button-style methods use without null checks.
    /// </summary>
    public override void Init() {
        //ShowMode值方面
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        //表示所有的窗体Type类型
        CurrentUIType.UIForms_Type = UIFormType.Normal;
        //LucencyType-窗口的透明度属性
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        // Paired with the UnregisterEvent call in OnDestory, so money changes stop reaching this
        // form once it is destroyed.
        Mono_Singleton<GL_GameEvent>._instance.RegisterEvent(EEventID.Game_Money, Event_GetMoney);


        #region 按钮事件
        // Each name is looked up as a child button. The four tab buttons log an analytics hit
        // before switching tabs.
        RigisterButtonObjectEvent("btn_back",
                        delegate (GameObject go) {
                            Btn_Back();
                        });
        //注册事件
        RigisterButtonObjectEvent("btn_heroEdit", delegate (GameObject go) {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Hits, "Interface_Hero");
            Btn_Hero();
        });
        RigisterButtonObjectEvent("btn_capEdit", delegate (GameObject go) {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Hits, "Interface_Decorate");
            Btn_Cap();
        });
        RigisterButtonObjectEvent("btn_tailEdit", delegate (GameObject go) {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Hits, "Interface_Tail");
            Btn_Trail();
            Debug.Log("trail");
        });
        RigisterButtonObjectEvent("btn_boxEdit", delegate (GameObject go) {
            Singleton<GL_Analytics_Logic>._instance.SendLogEvent(EAnalyticsType.Hits, "Interface_Box");
            Btn_Box();
        });
        RigisterButtonObjectEvent("btn_buy", delegate (GameObject go) {
            Btn_Buy();
        });

        RigisterButtonObjectEvent("btn_box_unlock", delegate (GameObject go) {
            Btn_box_unlock();
        });
        RigisterButtonObjectEvent("btn_box_ad", delegate (GameObject go) {
            Btn_box_AD();
        });
        RigisterButtonObjectEvent("btn_box_open", delegate (GameObject go) {
            Btn_Box_Open();
        });
        RigisterButtonObjectEvent("btn_hero_trial", delegate (GameObject go) {
            Btn_Hero_Trial();
        });
        RigisterButtonObjectEvent("btn_luckDraw", delegate (GameObject go) {
            OpenUIForm("LuckDraw");
        });
        #endregion
        // These two roots are found by name and toggled by SetTypeRootShow; they are separate
        // fields from the inspector-assigned _context and _context_box.
        _root_decorate = UnityHelper.FindTheChildNode(base.gameObject, "context").gameObject;
        _root_box = UnityHelper.FindTheChildNode(base.gameObject, "context_box").gameObject;

        _boxList = Mono_Singleton<GL_BoxSystem>._instance._boxList;

        // The action buttons live under the "bottom" node; caching them lets SetALLBtnHide reset
        // them all in one place.
        GameObject btnRoot = UnityHelper.FindTheChildNode(base.gameObject, "bottom").gameObject;

        _btnBuy = UnityHelper.FindTheChildNode(btnRoot.gameObject, "btn_buy").gameObject;
        _btnBox_unlock = UnityHelper.FindTheChildNode(btnRoot.gameObject, "btn_box_unlock").gameObject;
        _btnBox_opening = UnityHelper.FindTheChildNode(btnRoot.gameObject, "btn_box_ad").gameObject;

        _btnBox_open = UnityHelper.FindTheChildNode(btnRoot.gameObject, "btn_box_open").gameObject;

        _btnHeroTrial = UnityHelper.FindTheChildNode(btnRoot.gameObject, "btn_hero_trial").gameObject;

        _headQuestion = UnityHelper.FindTheChildNode(base.gameObject, "question").gameObject;

        t_desc = UnityHelper.GetTheChildNodeComponetScripts<Text>(base.gameObject, "t_desc");

        t_name = UnityHelper.GetTheChildNodeComponetScripts<Text>(base.gameObject, "t_name");
    }
    public override void onUpdate() {

    }

    /// <summary>
    /// Order matters: the money label is refreshed, the tab is rebuilt (setting _curSelectViewID),
    /// and only then is the preview drawn, because Refresh_RoleView reads _curType and
    /// _curSelectViewID.
    /// </summary>
    public override void Refresh() {
        RefreshMoney();
        switch (_curType) {
            case EEditType.Trail:


                //刷新尾巴
                _curSelectViewID = Singleton<GL_SkinManager>._instance.SkinTrailIndex;
                // Btn_Trail assigns _curSelectViewID again from _curSkinTrailIndex, so the value
                // set just above is replaced before the list is built. Btn_Cap and Btn_Hero do the
                // same for their tabs.
                Btn_Trail();
                break;
            case EEditType.Cap:
                //刷新Cap
                _curSelectViewID = Singleton<GL_SkinManager>._instance.SkinDecorateIndex;
                Btn_Cap();
                break;
            case EEditType.Box:
                //箱子
                _curSelectViewID = 0;
                // Resets the box root to its anchored origin so a reopened box tab starts from its
                // first slot.
                _root_box.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                Btn_Box();
                break;
            case EEditType.Hero:
                //英雄
                _curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinHeroIndex;
                Btn_Hero();
                break;
            default:
                break;
        }
        Refresh_RoleView();
        // The ad flags are re-read on every Refresh, so the box and trial buttons follow ad
        // availability as of the latest refresh.
        isLoadBoxAD = Singleton<GL_AD_Logic>._instance.PreloadAvailableAD("UnlockSkin");
        isLoadHeroTrialAD = Singleton<GL_AD_Logic>._instance.PreloadAvailableAD("Update");
        // When the saved tutorial count is 3, 4 or 5, every Refresh opens the Tutorial form on top
        // of this one. Counts 0 to 2, or 6 and above, open nothing.
        switch (Singleton<GL_CoreData>._instance._archivedData_Character._tutorialCount) {
            case 0:
            case 1:
            case 2:
                break;
            case 3:
            case 4:
            case 5:
                OpenUIForm("Tutorial");
                break;
            default:
                break;
        }
    }

    public override void RefreshLanguage() {

    }

    /// <summary>
    /// Removes the money listener added in Init, so the singleton no longer keeps a callback into
    /// this destroyed form.
    /// </summary>
    public override void OnDestory() {
        Mono_Singleton<GL_GameEvent>._instance.UnregisterEvent(EEventID.Game_Money, Event_GetMoney);
    }

    /// <summary>
    /// 进行一个cell的实例化,
    /// </summary>
    /// <param name="type">表示展开的内容</param>
    /// <param name="style">这个的显示样式</param>
    /// <returns></returns>
    private UI_InterfaceCell_EditRole InitCell(EEditType type, EEditCellStyle style, SSkinData data) {
        // Clones the "Cell_EditRole" template found under this form. It returns null if the
        // template is missing, and it may also return null if the clone has no
        // UI_InterfaceCell_EditRole. Callers in RefreshRoleGroup call SetSelect on the result
        // without checking.
        Transform tran = UnityHelper.FindTheChildNode(base.gameObject, "Cell_EditRole");

        if (tran != null) {
            GameObject go_Cell = GameObject.Instantiate(tran.gameObject);
            if (go_Cell != null) {
                // Assigning transform.parent keeps the world position, so the local position,
                // rotation and scale are reset right after; the 0.8 scale shrinks skin cells
                // relative to the template.
                go_Cell.transform.parent = _context.transform;
                go_Cell.transform.localPosition = Vector3.zero;
                go_Cell.transform.rotation = Quaternion.identity;
                go_Cell.transform.localScale = Vector3.one * 0.8f;
                UI_InterfaceCell_EditRole cell = go_Cell.GetComponent<UI_InterfaceCell_EditRole>();
                if (cell != null) {
                    Data_EditRole cellData = new Data_EditRole();

                    cellData._data = data;
                    cellData._style = style;
                    cellData._type = type;
                    cellData._root = this;

                    // The callback captures this cell's style and skin data, so a click on the
                    // cell redraws the bottom buttons for that cell rather than for the current
                    // selection.
                    cell.Init(cellData, () => {
                        Refersh_BtnStyle(style, cellData._data);
                    });
                }
                return cell;
            }
        }
        return null;
    }

    //初始化Box对象
    private UI_Interfacecell_EditBox InitCell_Box(GL_Box entity, int index, bool isSelect = false) {

        // Same cloning pattern as InitCell, using the "Cell_EditBox" template at full scale under
        // _context_box. An empty slot passes a null entity, and its callback then only hides all
        // buttons in Refersh_BtnStyle.
        Transform tran = UnityHelper.FindTheChildNode(base.gameObject, "Cell_EditBox");
        if (tran != null) {
            GameObject go_Cell = GameObject.Instantiate(tran.gameObject);
            if (go_Cell != null) {
                go_Cell.transform.parent = _context_box.transform;
                go_Cell.transform.localPosition = Vector3.zero;
                go_Cell.transform.rotation = Quaternion.identity;
                go_Cell.transform.localScale = Vector3.one;
                UI_Interfacecell_EditBox cell = go_Cell.GetComponent<UI_Interfacecell_EditBox>();


                if (cell != null) {
                    Data_EditBox cellData = new Data_EditBox();

                    cellData.entity = entity;
                    cellData.root = this;
                    cellData.index = index;

                    cell.Init(cellData, isSelect, () => {
                        Refersh_BtnStyle(EEditCellStyle.Box, null, entity);
                    });
                }

                return cell;
            }
        }
        return null;
    }

    //刷新列表
    private void RefreshRoleGroup() {
        // Rebuilds the list for the current tab: it destroys the old cells, shows the matching
        // container and creates new cells. Skin tabs put the random cell first, then unlocked
        // items, then locked ones. Only unlocked items can be marked selected.
        switch (_curType) {
            case EEditType.Box:
                if (_context_box != null) {
                    // The box tab always shows at least five slots. For example, with 2 boxes the
                    // loop runs i = 0..4: slots 0 and 1 wrap real boxes with their index, and
                    // slots 2 to 4 are empty with index -1. With 7 boxes it creates exactly 7.
                    UnityHelper.removeChildren(_context_box);
                }

                _context.SetActive(false);
                _context_box.SetActive(true);
                //填充所有Panel的列表
                int count = Mono_Singleton<GL_BoxSystem>._instance._boxList.Count;
                if (count <= 5) {
                    count = 5;
                }
                for (int i = 0; i < count; i++) {
                    bool isSelect = false;
                    // The selected flag depends only on the slot position, so an empty padding
                    // slot can be flagged if _curSelectViewID points past the real boxes.
                    if (i == _curSelectViewID) {
                        isSelect = true;
                    }
                    if (i < Mono_Singleton<GL_BoxSystem>._instance._boxList.Count) {
                        InitCell_Box(Mono_Singleton<GL_BoxSystem>._instance._boxList[i], i, isSelect);
                    }
                    else {
                        InitCell_Box(null, -1, isSelect);
                    }
                }

                break;
            case EEditType.Trail:
                if (_context != null) {
                    UnityHelper.removeChildren(_context);
                }

                _context.SetActive(true);
                _context_box.SetActive(false);
                int curTrailIndex = Singleton<GL_SkinManager>._instance.SkinTrailIndex;
                // The random cell stands for selection id -1, so it is highlighted when the saved
                // trail index is -1.
                UI_InterfaceCell_EditRole tail_random = InitCell(EEditType.Trail, EEditCellStyle.Random, null);
                UI_InterfaceCell_EditRole tail_select = null;
                if (curTrailIndex == -1) {
                    tail_random.SetSelect();
                }

                Dictionary<int, SSkinTrailData> tail_unlockDic = Singleton<GL_SkinManager>._instance._unlockSkinTrailDic;
                Dictionary<int, SSkinTrailData> tail_lockDic = Singleton<GL_SkinManager>._instance._lockSkinTrailDic;
                foreach (SSkinTrailData item in tail_unlockDic.Values) {
                    UI_InterfaceCell_EditRole cell = InitCell(_curType, EEditCellStyle.Unlock, item);

                    if (curTrailIndex == item._id) {
                        cell.SetSelect();
                        tail_select = cell;
                    }
                }

                foreach (SSkinTrailData item in tail_lockDic.Values) {
                    UI_InterfaceCell_EditRole cell = InitCell(_curType, EEditCellStyle.Lock, item);
                }
                // Centring is handed to GameInvoke.UIInvoke with a 0.02 delay, so it runs after
                // the list is built rather than inside this call. It only runs when an unlocked
                // cell matched the saved index.
                if (tail_select != null) {
                    GameInvoke.UIInvoke(UIManager.GetInstance(), () => {
                        ScrollRect group = UnityHelper.GetTheChildNodeComponetScripts<ScrollRect>(gameObject, "group");
                        SetSelectCellCenter(group, _context.GetComponent<RectTransform>(), tail_select.GetComponent<RectTransform>());
                    }, 0.02f);
                }
                break;
            case EEditType.Cap:
                if (_context != null) {
                    UnityHelper.removeChildren(_context);
                }

                _context.SetActive(true);
                _context_box.SetActive(false);
                int curSkinDecorateIndex = Singleton<GL_SkinManager>._instance.SkinDecorateIndex;
                UI_InterfaceCell_EditRole cap_random = InitCell(EEditType.Cap, EEditCellStyle.Random, null);
                UI_InterfaceCell_EditRole cap_select = null;

                if (curSkinDecorateIndex == -1) {
                    cap_random.SetSelect();
                }
                Dictionary<int, SSkinDecorateData> cap_unlockDic = Singleton<GL_SkinManager>._instance._unlockSkinDecorateDic;
                Dictionary<int, SSkinDecorateData> cap_lockDic = Singleton<GL_SkinManager>._instance._lockSkinDecorateDic;

                foreach (SSkinDecorateData item in cap_unlockDic.Values) {
                    UI_InterfaceCell_EditRole cell = InitCell(_curType, EEditCellStyle.Unlock, item);
                    // The cap list and the hero list below compare against SkinDecorateIndex and
                    // SkinHeroIndex, while Refresh and the Btn_ methods read the _curSkin*Index
                    // fields; the highlight follows the former.
                    if (Singleton<GL_SkinManager>._instance.SkinDecorateIndex == item._id) {
                        cell.SetSelect();
                        cap_select = cell;
                    }
                }

                foreach (SSkinDecorateData item in cap_lockDic.Values) {
                    UI_InterfaceCell_EditRole cell = InitCell(_curType, EEditCellStyle.Lock, item);
                }

                if (cap_select != null) {
                    GameInvoke.UIInvoke(UIManager.GetInstance(), () => {
                        ScrollRect group = UnityHelper.GetTheChildNodeComponetScripts<ScrollRect>(gameObject, "group");
                        SetSelectCellCenter(group, _context.GetComponent<RectTransform>(), cap_select.GetComponent<RectTransform>());
                        Debug.Log("invoke!!!");

                    }, 0.02f);
                }

                break;
            case EEditType.Hero:
                if (_context != null) {
                    UnityHelper.removeChildren(_context);
                }

                _context.SetActive(true);
                _context_box.SetActive(false);
                // The hero tab uses SkinHeroIndex for highlighting; -1 highlights the random cell,
                // like the other skin tabs.
                int curSkinIndex = Singleton<GL_SkinManager>._instance.SkinHeroIndex;
                UI_InterfaceCell_EditRole hero_random = InitCell(EEditType.Hero, EEditCellStyle.Random, null);
                UI_InterfaceCell_EditRole hero_select = null;

                if (curSkinIndex == -1) {
                    hero_random.SetSelect();
                }

                Dictionary<int, SSkinHeroData> hero_unlockDic = Singleton<GL_SkinManager>._instance._unlockHeroDic;
                Dictionary<int, SSkinHeroData> hero_lockDic = Singleton<GL_SkinManager>._instance._lockHeroDic;

                foreach (SSkinHeroData item in hero_unlockDic.Values) {
                    UI_InterfaceCell_EditRole cell = InitCell(_curType, EEditCellStyle.Unlock, item);

                    if (Singleton<GL_SkinManager>._instance.SkinHeroIndex == item._id) {
                        cell.SetSelect();
                        hero_select = cell;
                    }
                }

                foreach (SSkinHeroData item in hero_lockDic.Values) {
                    InitCell(_curType, EEditCellStyle.Lock, item);
                }

                if (hero_select != null) {
                    GameInvoke.UIInvoke(UIManager.GetInstance(), () => {
                        ScrollRect group = UnityHelper.GetTheChildNodeComponetScripts<ScrollRect>(gameObject, "group");
                        SetSelectCellCenter(group, _context.GetComponent<RectTransform>(), hero_select.GetComponent<RectTransform>());
                    }, 0.02f);
                }

                break;
            default:
                break;
        }
    }

    // 更新Money
    private void RefreshMoney() {
        // Reads the saved total each time rather than caching it, so the label matches the archive
        // whenever Refresh or the Game_Money event calls this.
        int totalMoney = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;

        Text t_coinNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(base.gameObject, "t_coinNum");
        if (t_coinNum != null) {
            t_coinNum.text = totalMoney.ToString();
        }
    }

    /// <summary>
    /// Draws the preview. On every skin tab it shows the current hero head, name and description
    /// plus the current cap, whichever tab is open; the trail is not previewed here. On the box tab
    /// it shows the selected box or blanks the preview.
    /// </summary>
    public void Refresh_RoleView() {
        Image img_head = UnityHelper.GetTheChildNodeComponetScripts<Image>(base.gameObject, "img_head");
        Image img_cap = UnityHelper.GetTheChildNodeComponetScripts<Image>(base.gameObject, "img_cap");

        switch (_curType) {
            case EEditType.Cap:
            case EEditType.Trail:
            case EEditType.Hero:
                img_cap.gameObject.SetActive(true);
                img_head.gameObject.SetActive(true);
                if (img_head != null) {
                    SSkinHeroData heroData = Singleton<GL_SkinManager>._instance.GetHeroData(Singleton<GL_SkinManager>._instance._curSkinHeroIndex);
                    img_head.overrideSprite = heroData._sprite;
                    img_head.SetNativeSize();
                    img_head.color = Color.white;

                    _headQuestion.SetActive(false);


                    t_desc.text = LanguageMgr.GetInstance().ShowText(heroData._descriptionID);

                    t_name.text = LanguageMgr.GetInstance().ShowText(heroData._nameID);
                }
                if (img_cap != null) {
                    SSkinDecorateData capData = Singleton<GL_SkinManager>._instance.GetDecorateData(Singleton<GL_SkinManager>._instance._curSkinCapIndex);
                    img_cap.overrideSprite = capData._sprite;
                    img_cap.SetNativeSize();
                }
                break;
            case EEditType.Box:
                img_cap.gameObject.SetActive(false);
                img_head.gameObject.SetActive(true);
                // When the list is empty or the selection is negative, the else branch hides the
                // head image and clears both texts instead of indexing the list.
                if (_boxList != null && _boxList.Count > 0 && _curSelectViewID > -1) {
                    GL_Box box = _boxList[_curSelectViewID];

                    // The box image is chosen by quality. A quality outside these three leaves
                    // whatever sprite the head image showed before.
                    switch (box.BoxType) {
                        case EItemQuality.Gold:
                            img_head.overrideSprite = _box_gold;
                            break;
                        case EItemQuality.Silver:
                            img_head.overrideSprite = _box_silver;
                            break;
                        case EItemQuality.Wooden:
                            img_head.overrideSprite = _box_wood;
                            break;
                        default:
                            break;
                    }
                    t_name.text = LanguageMgr.GetInstance().ShowText(box._boxName);
                    t_desc.text = LanguageMgr.GetInstance().ShowText(box._boxDescription);
                }
                else {
                    img_head.gameObject.SetActive(false);
                    t_name.text = string.Empty;
                    t_desc.text = string.Empty;
                }

                break;
            default:
                break;
        }
    }

    //更新渲染
    public void Refresh_RoleView_Handle(int id, EEditType type) {
        switch (type) {
            case EEditType.Hero:
                Image img_head = UnityHelper.GetTheChildNodeComponetScripts<Image>(base.gameObject, "img_head");
                if (img_head != null) {
                    SSkinHeroData heroData = Singleton<GL_SkinManager>._instance.GetHeroData(id);
                    img_head.overrideSprite = heroData._sprite;
                    img_head.SetNativeSize();

                    t_desc.text = LanguageMgr.GetInstance().ShowText(heroData._descriptionID);

                    t_name.text = LanguageMgr.GetInstance().ShowText(heroData._nameID);
                }
                break;
            case EEditType.Cap:
                Image img_cap = UnityHelper.GetTheChildNodeComponetScripts<Image>(base.gameObject, "img_cap");
                if (img_cap != null) {
                    SSkinDecorateData decorateData = Singleton<GL_SkinManager>._instance.GetDecorateData(id);
                    img_cap.overrideSprite = decorateData._sprite;
                    img_cap.SetNativeSize();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Always hides every action button first, then shows only the one that fits. For boxes the
    /// state picks the button: CanOpen shows open and plays its animation, NotOpen shows unlock,
    /// and Opening shows the ad button only when isLoadBoxAD is true. For skins, locked cells show
    /// the trial button on the hero tab and the buy button on the other tabs.
    /// </summary>
    public void Refersh_BtnStyle(EEditCellStyle style, SSkinData data = null, GL_Box box = null) {
        SetALLBtnHide();
        if (style == EEditCellStyle.Box) {
            // A null box (an empty padding slot) leaves every button hidden.
            if (box != null) {
                _btnBuy.SetActive(false);
                _btnBox_open.SetActive(box.BoxState == EBoxState.CanOpen ? true : false);
                _btnBox_unlock.SetActive(box.BoxState == EBoxState.NotOpen ? true : false);
                _btnBox_opening.SetActive(box.BoxState == EBoxState.Opening && isLoadBoxAD ? true : false);

                if (box.BoxState == EBoxState.CanOpen) {
                    Animation ani_btnOpen = _btnBox_open.GetComponent<Animation>();
                    if (ani_btnOpen != null) {
                        ani_btnOpen.Play();
                    }
                }
            }

        }
        else {
            // On the hero tab, locked heroes get the ad trial button instead of a priced buy
            // button. It can be clicked only if the "Update" ad was available at the last Refresh.
            if (_curType == EEditType.Hero) {
                _btnHeroTrial.SetActive(style == EEditCellStyle.Lock);
                _btnHeroTrial.GetComponent<Button>().interactable = isLoadHeroTrialAD ;
            }
            else {
                Transform tran = UnityHelper.FindTheChildNode(base.gameObject, "btn_buy");
                bool active = false;
                if (style == EEditCellStyle.Lock) {
                    active = true;
                }

                tran.gameObject.SetActive(active);

                // The random cell passes null data, so the buy button's visibility is set but its
                // price widgets are left as they were.
                if (data == null) {
                    return;
                }
                int totalMoney = Singleton<GL_CoreData>._instance._archivedData_Character._totalMoney;

                Transform coin = UnityHelper.FindTheChildNode(tran.gameObject, "img_coin");
                Transform coinGray = UnityHelper.FindTheChildNode(tran.gameObject, "img_coinGray");

                Transform video = UnityHelper.FindTheChildNode(tran.gameObject, "img_video");

                Text t_buyContext = UnityHelper.GetTheChildNodeComponetScripts<Text>(tran.gameObject, "t_buyContext");

                Button btn_buy = tran.GetComponent<Button>();


                // A price of -1 marks an item unlocked by video, which shows the video icon and
                // hides the coin icons and price text.
                bool _isLockByVideo = data._price == -1;
                if (_isLockByVideo) {
                    video.gameObject.SetActive(_isLockByVideo);

                    coin.gameObject.SetActive(false);
                    coinGray.gameObject.SetActive(false);
                    t_buyContext.gameObject.SetActive(false);
                }
                else {
                    video.gameObject.SetActive(_isLockByVideo);

                    // Affordability example: with 300 coins and a price of 500, hasMoney is false,
                    // so the grey coin shows, the button is not interactable, and "500" is drawn
                    // in grey (66,66,66). With 600 coins the normal coin and the other colour are
                    // used.
                    bool hasMoney = totalMoney >= data._price ? true : false;
                    coin.gameObject.SetActive(hasMoney && !_isLockByVideo);
                    coinGray.gameObject.SetActive(!hasMoney && !_isLockByVideo);

                    btn_buy.interactable = hasMoney && !_isLockByVideo;



                    t_buyContext.gameObject.SetActive(!_isLockByVideo);
                    t_buyContext.text = data._price.ToString();
                    t_buyContext.color = hasMoney ? new Color(141f / 255f, 60f / 255f, 28f / 255f) : new Color(66f / 255f, 66f / 255f, 66f / 255f);
                }
            }
        }
    }

    /// <summary>
    /// _curType is set first because SetTypeRootShow, SetBtnRoot and RefreshRoleGroup all depend on
    /// it. The selection is set before the rebuild so the list and the buy handler agree on the
    /// current item.
    /// </summary>
    private void Btn_Trail() {
        _curType = EEditType.Trail;
        //设置Show
        SetTypeRootShow(_curType);
        SetBtnRoot(_curType);
        _curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinTrailIndex;
        RefreshRoleGroup();

    }

    private void Btn_Cap() {
        _curType = EEditType.Cap;
        //设置Show
        SetTypeRootShow(_curType);
        SetBtnRoot(_curType);
        _curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinCapIndex;
        RefreshRoleGroup();
    }
    private void Btn_Hero() {
        _curType = EEditType.Hero;
        //设置Show
        SetTypeRootShow(_curType);
        SetBtnRoot(_curType);
        _curSelectViewID = Singleton<GL_SkinManager>._instance._curSkinHeroIndex;
        RefreshRoleGroup();
    }
    /// <summary>
    /// The box tab always resets the selection to slot 0, so the first box is highlighted and
    /// previewed after the switch.
    /// </summary>
    public void Btn_Box() {
        _curType = EEditType.Box;
        SetTypeRootShow(_curType);
        SetBtnRoot(_curType);
        _curSelectViewID = 0;
        RefreshRoleGroup();
    }

    //返回键
    private void Btn_Back() {
        CloseUIForm();
    }
    //购买
    private void Btn_Buy() {
        bool result = false;
        int price = 0;
        switch (_curType) {
            case EEditType.Trail:
                price = Singleton<GL_SkinManager>._instance.GetTrailData(_curSelectViewID)._price;
                result = Singleton<GL_SkinManager>._instance.UnlockTrail(Singleton<GL_SkinManager>._instance.GetTrailData(_curSelectViewID), false);

                break;
            case EEditType.Cap:
                price = Singleton<GL_SkinManager>._instance.GetDecorateData(_curSelectViewID)._price;
                result = Singleton<GL_SkinManager>._instance.UnlockDecorate(Singleton<GL_SkinManager>._instance.GetDecorateData(_curSelectViewID), false);
                break;
            case EEditType.Hero:
                price = Singleton<GL_SkinManager>._instance.GetHeroData(_curSelectViewID)._price;
                result = Singleton<GL_SkinManager>._instance.UnlockHero(Singleton<GL_SkinManager>._instance.GetHeroData(_curSelectViewID), false);
                break;
            default:
                break;
        }
        if (result) {
            Debug.Log("可以解锁");
            RefreshRoleGroup();
        }

    }

    /// <summary>
    /// Hands the selected box index to the box system for ad unlocking. No refresh happens here;
    /// OpenADBox performs the same refresh that Btn_box_unlock does after unlocking.
    /// </summary>
    private void Btn_box_AD() {
        Mono_Singleton<GL_BoxSystem>._instance.UI_AD_UnlockBox(_curSelectViewID);
    }

    /// <summary>
    /// Unlocks first, then redraws the buttons from the box's new state. The bounds check skips the
    /// button refresh when the selection is not a real box, but the preview and list are still
    /// rebuilt.
    /// </summary>
    private void Btn_box_unlock() {
        Mono_Singleton<GL_BoxSystem>._instance.UI_UnlockBox(_curSelectViewID);
        if (_curSelectViewID >= 0 && _curSelectViewID < _boxList.Count) {
            GL_Box box = _boxList[_curSelectViewID];
            Refersh_BtnStyle(EEditCellStyle.Box, null, box);
        }

        Refresh_RoleView();
        RefreshRoleGroup();
    }


    /// <summary>
    /// The buttons are redrawn from the box state before UI_OpenBox runs. A null reward result
    /// means nothing opens. Otherwise the reward is copied into a Data_Reward and shown on the
    /// "BoxReward" form.
    /// </summary>
    private void Btn_Box_Open() {
        if (_curSelectViewID >= 0 && _curSelectViewID < _boxList.Count) {
            GL_Box box = _boxList[_curSelectViewID];
            Refersh_BtnStyle(EEditCellStyle.Box, null, box);
            SBoxRewardData displayData = Mono_Singleton<GL_BoxSystem>._instance.UI_OpenBox(_curSelectViewID);

            if (displayData != null) {
                Debug.Log("打开新页面！！！！");
                displayData._boxType = box.BoxType;
                displayData._box = box;
                {
                    Data_Reward data = new Data_Reward();
                    data._boxType = displayData._boxType;
                    data._rewardCompensation = displayData._rewardCompensation;
                    data._rewardType = displayData._rewardType;
                    data._sprite = displayData._sprite;
                    data._value = displayData._value;
                    // Settlement is deferred: the box is settled, and the form registered as
                    // "EditRole" is refreshed, only when the reward form invokes this action.
                    // OpenBoxAfter performs the same two steps.
                    data.action = delegate () {
                        Mono_Singleton<GL_BoxSystem>._instance.UI_BoxRewardSettlement(displayData._box);
                        BaseUIForm ui = UIManager.GetInstance().GetUI("EditRole");
                        ui.Refresh();
                    };
                    UIManager.GetInstance().ShowUIForms("BoxReward", data);
                }
            }
        }
    }

    /// <summary>
    /// The selected hero id is recorded with the skin manager before the ad plays. The ad key
    /// "Update" matches the one preloaded into isLoadHeroTrialAD.
    /// </summary>
    private void Btn_Hero_Trial() {
        Singleton<GL_SkinManager>._instance.RefreshUnlockInfo(EEditType.Hero, _curSelectViewID);
        Singleton<GL_AD_Logic>._instance.PlayAD("Update");
    }




    /// <summary>
    /// Highlights the active tab by enabling the "img_select" child only on the tab button that
    /// matches type; tab buttons that are not found are skipped.
    /// </summary>
    private void SetBtnRoot(EEditType type) {

        Transform btn_cap = UnityHelper.FindTheChildNode(base.gameObject, "btn_capEdit");
        if (btn_cap != null) {
            Image img_cap = UnityHelper.GetTheChildNodeComponetScripts<Image>(btn_cap.gameObject, "img_select");
            img_cap.gameObject.SetActive(type == EEditType.Cap);
        }

        Transform btn_hero = UnityHelper.FindTheChildNode(base.gameObject, "btn_heroEdit");

        if (btn_hero != null) {
            Image img_hero = UnityHelper.GetTheChildNodeComponetScripts<Image>(btn_hero.gameObject, "img_select");
            img_hero.gameObject.SetActive(type == EEditType.Hero);
        }

        Transform btn_box = UnityHelper.FindTheChildNode(base.gameObject, "btn_boxEdit");

        if (btn_box != null) {
            Image img_box = UnityHelper.GetTheChildNodeComponetScripts<Image>(btn_box.gameObject, "img_select");
            img_box.gameObject.SetActive(type == EEditType.Box);
        }

        Transform btn_trail = UnityHelper.FindTheChildNode(base.gameObject, "btn_tailEdit");

        if (btn_trail != null) {
            Image img_trail = UnityHelper.GetTheChildNodeComponetScripts<Image>(btn_trail.gameObject, "img_select");
            img_trail.gameObject.SetActive(type == EEditType.Trail);
        }
    }
    //获得金币事件
    private void Event_GetMoney(EventParam eventParam) {
        RefreshMoney();
    }

    /// <summary>
    /// The box root and the decorate root are mutually exclusive: Box shows only the box root, and
    /// any other type shows only the decorate root.
    /// </summary>
    private void SetTypeRootShow(EEditType type) {
        if (type == EEditType.Box) {
            _root_box.SetActive(true);
            _root_decorate.SetActive(false);
        }
        else {
            _root_box.SetActive(false);
            _root_decorate.SetActive(true);
        }
    }

    /// <summary>
    /// Also stops the open button's animation, which Refersh_BtnStyle restarts only for a box in
    /// the CanOpen state.
    /// </summary>
    private void SetALLBtnHide() {
        _btnBuy.SetActive(false);
        _btnBox_open.SetActive(false);
        _btnBox_unlock.SetActive(false);
        _btnBox_opening.SetActive(false);
        _btnHeroTrial.SetActive(false);
        Animation ani_btnOpen = _btnBox_open.GetComponent<Animation>();
        if (ani_btnOpen != null) {
            ani_btnOpen.Stop();
        }
    }
    /// <summary>
    /// 将选中的元素设置为中心点
    /// </summary>
    /// <param name="group">ScrollView</param>
    /// <param name="context">content的根节点</param>
    /// <param name="selectTR">选中的元素</param>
    private void SetSelectCellCenter(ScrollRect group, RectTransform context, RectTransform selectTR) {
        group.movementType = ScrollRect.MovementType.Unrestricted;
        float offsetX = selectTR.anchoredPosition.x;
        context.anchoredPosition = new Vector2(-offsetX + Screen.width / 2, context.anchoredPosition.y);
        group.movementType = ScrollRect.MovementType.Elastic;
    }

    /// <summary>
    /// Public entry that repeats the post-unlock refresh of Btn_box_unlock: buttons for the
    /// selected box when the index is valid, then the preview and the rebuilt list.
    /// </summary>
    public void OpenADBox() {
        if (_curSelectViewID >= 0 && _curSelectViewID < _boxList.Count) {
            GL_Box box = _boxList[_curSelectViewID];
            Refersh_BtnStyle(EEditCellStyle.Box, null, box);
        }

        Refresh_RoleView();
        RefreshRoleGroup();
    }

    /// <summary>
    /// Settles the given box's reward through the box system, then refreshes the form registered as
    /// "EditRole" through the UI manager rather than through this instance directly.
    /// </summary>
    public void OpenBoxAfter(GL_Box box) {
        Mono_Singleton<GL_BoxSystem>._instance.UI_BoxRewardSettlement(box);
        BaseUIForm ui = UIManager.GetInstance().GetUI("EditRole");
        ui.Refresh();
    }
}
