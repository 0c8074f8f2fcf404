/*
 * Loads, shows and closes UI windows by name. ShowUIForms loads a window through LoadUIForm, or
 * takes it from the cache, and passes any data. It then displays the window directly (Normal) or
 * through the _reverseChangeForms stack (ReverseChange). CloseUIForms undoes the matching path.
 * Windows are never unloaded: _dicAllUIForms keeps every loaded window, and the three layer nodes
 * are created lazily in GetInstance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// UI管理器：加载、显示、关闭UI窗体。
    /// 窗体从 Resources "UIPrefabs/"+窗体名 加载一次并保留；
    /// 按窗体类型放在 "Normal"、"Fixed"、"PopUp" 节点下，显示时放到最后（最上层）。
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        private static UIManager _instance;

        //UI窗体预设的路径
        private const string UIPrefabsPath = "UIPrefabs/";

        //所有加载过的窗体
        private Dictionary<string, BaseUIForm> _dicAllUIForms = new Dictionary<string, BaseUIForm>();
        //当前显示的（普通显示方式）窗体
        private Dictionary<string, BaseUIForm> _dicCurrentShowUIForms = new Dictionary<string, BaseUIForm>();
        //反向切换的窗体，最后一个在最上面
        private List<BaseUIForm> _reverseChangeForms = new List<BaseUIForm>();

        private Transform _traNormal;
        private Transform _traFixed;
        private Transform _traPopUp;

        public static UIManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIManager>();
                if (_instance == null)
                {
                    _instance = new GameObject("UIRoot").AddComponent<UIManager>();
                }
            }
            // The layer nodes are created on the first access, including when an existing
            // UIManager was found in the scene.
            if (_instance._traNormal == null)
            {
                _instance._traNormal = _instance.CreateNode("Normal");
                _instance._traFixed = _instance.CreateNode("Fixed");
                _instance._traPopUp = _instance.CreateNode("PopUp");
            }
            return _instance;
        }

        private Transform CreateNode(string nodeName)
        {
            Transform tr = new GameObject(nodeName).transform;
            tr.SetParent(transform);
            return tr;
        }

        #region 公共方法
        /// <summary>
        /// 显示UI窗体（第一次显示时加载）
        /// </summary>
        public void ShowUIForms(string uiFormName, object data = null)
        {
            BaseUIForm form = LoadUIForm(uiFormName);
            if (form == null)
            {
                return;
            }
            // InitData runs before Display, so the Refresh inside Display can use the new data.
            if (data != null)
            {
                form.InitData(data);
            }

            switch (form.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    _dicCurrentShowUIForms[uiFormName] = form;
                    Display(form);
                    break;
                case UIFormShowMode.ReverseChange:
                    PushUIForm(form);
                    break;
            }
        }

        /// <summary>
        /// 关闭UI窗体
        /// </summary>
        public void CloseUIForms(string uiFormName)
        {
            BaseUIForm form = GetUI(uiFormName);
            if (form == null)
            {
                return;
            }

            switch (form.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    // Remove returns false when the window is not currently shown, so Hiding runs
                    // only for open windows.
                    if (_dicCurrentShowUIForms.Remove(uiFormName))
                    {
                        form.Hiding();
                    }
                    break;
                case UIFormShowMode.ReverseChange:
                    PopUIForm(form);
                    break;
            }
        }

        /// <summary>
        /// 得到加载过的窗体（显示或隐藏），没有加载过返回null
        /// </summary>
        public BaseUIForm GetUI(string uiFormName)
        {
            BaseUIForm form;
            _dicAllUIForms.TryGetValue(uiFormName, out form);
            return form;
        }

        /// <summary>
        /// 当前显示的（普通显示方式）窗体数量
        /// </summary>
        public int ShowCurrentUIFormsCount()
        {
            return _dicCurrentShowUIForms.Count;
        }

        /// <summary>
        /// 在管理器上运行协程（窗体隐藏后也继续）
        /// </summary>
        public Coroutine ContinueCoroutine(IEnumerator routine)
        {
            // The coroutine belongs to the manager, whose object is never hidden, so it keeps
            // running after the window that started it is deactivated.
            return StartCoroutine(routine);
        }
        #endregion

        #region 私有方法
        private BaseUIForm LoadUIForm(string uiFormName)
        {
            BaseUIForm form = GetUI(uiFormName);
            if (form != null)
            {
                return form;
            }

            // For example, the name "Quest" loads Resources/UIPrefabs/Quest. A missing prefab logs
            // an error, and ShowUIForms then does nothing.
            GameObject prefab = Resources.Load<GameObject>(UIPrefabsPath + uiFormName);
            if (prefab == null)
            {
                Debug.LogError("UIManager: no view " + UIPrefabsPath + uiFormName);
                return null;
            }
            GameObject go = Instantiate(prefab, transform);
            go.name = uiFormName;
            form = go.GetComponent<BaseUIForm>();
            // The window is cached before Init, so lookups by name already find it while it
            // initializes.
            _dicAllUIForms[uiFormName] = form;
            form.Init();
            form.RefreshLanguage();

            // The window is created under the manager and then moved to its layer node, which
            // decides its draw group.
            switch (form.CurrentUIType.UIForms_Type)
            {
                case UIFormType.Normal:
                    go.transform.SetParent(_traNormal);
                    break;
                case UIFormType.Fixed:
                    go.transform.SetParent(_traFixed);
                    break;
                case UIFormType.PopUp:
                    go.transform.SetParent(_traPopUp);
                    break;
            }
            return form;
        }

        /// <summary>
        /// 显示：激活、放到最上层、刷新
        /// </summary>
        private void Display(BaseUIForm form)
        {
            form.gameObject.SetActive(true);
            // Moves the window to the end of its layer node, so it draws above that layer's other
            // windows.
            form.transform.SetAsLastSibling();
            form.Refresh();
        }

        /// <summary>
        /// 反向切换：隐藏下面的窗体，显示新窗体
        /// </summary>
        private void PushUIForm(BaseUIForm form)
        {
            int count = _reverseChangeForms.Count;
            // Pushing the window that is already on top does not hide it. Otherwise the old top
            // window is hidden.
            if (count > 0 && _reverseChangeForms[count - 1] != form)
            {
                _reverseChangeForms[count - 1].Hiding();
            }
            // Remove then Add moves a window that is already stacked to the top. For example,
            // pushing A onto [A, B] hides B and gives [B, A].
            _reverseChangeForms.Remove(form);
            _reverseChangeForms.Add(form);
            Display(form);
        }

        /// <summary>
        /// 反向切换：关闭窗体，重新显示下面的窗体
        /// </summary>
        private void PopUIForm(BaseUIForm form)
        {
            int index = _reverseChangeForms.IndexOf(form);
            if (index < 0)
            {
                return;
            }
            // For example, with the stack [A, B, C], popping C hides C and displays B again.
            // Popping A (index 0) only removes it, because A was hidden when B was pushed.
            _reverseChangeForms.RemoveAt(index);
            //下面的窗体已经隐藏过了
            if (index < _reverseChangeForms.Count)
            {
                return;
            }
            form.Hiding();
            // Popping the last window leaves nothing to redisplay.
            if (index > 0)
            {
                Display(_reverseChangeForms[index - 1]);
            }
        }
        #endregion
    }
}
