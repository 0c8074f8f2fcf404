/*
 * Is the base class for UI windows. UIManager calls Init and RefreshLanguage once at load,
 * InitData when data is passed, and Refresh on each display. Unity's Update and OnDestroy are
 * forwarded to the overridable onUpdate and OnDestory hooks. Helper methods give subclasses button
 * binding, opening and closing windows through UIManager, and localized text.
 */
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// UI窗体的父类：
    /// Init 在窗体第一次创建时执行一次；InitData 只在传入数据时、Refresh 之前执行；
    /// Refresh 在每次显示与重新显示时执行；onUpdate 在显示期间每帧执行；Hiding 隐藏窗体。
    /// </summary>
    public abstract class BaseUIForm : MonoBehaviour
    {
        /// <summary>
        /// Subclasses change the fields of this object, usually in Init. UIManager reads the type
        /// at load time and the show mode on every open and close.
        /// </summary>
        public UIType CurrentUIType { get; } = new UIType();

        #region 生命周期
        public virtual void Init()
        {
        }

        public virtual void InitData(object data)
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void RefreshLanguage()
        {
        }

        public virtual void onUpdate()
        {
        }

        public virtual void OnDestory()
        {
        }

        /// <summary>
        /// 隐藏窗体（关闭，或被反向切换的窗体覆盖）
        /// </summary>
        public virtual void Hiding()
        {
            gameObject.SetActive(false);
        }

        private void Update()
        {
            // Unity calls Update only while the object is active, so onUpdate stops once Hiding
            // deactivates the window.
            onUpdate();
        }

        private void OnDestroy()
        {
            OnDestory();
        }
        #endregion

        #region 封装子类常用的方法
        /// <summary>
        /// 注册节点的点击事件（后注册的替换先注册的）
        /// </summary>
        protected void RigisterButtonObjectEvent(string buttonName, EventTriggerListener.VoidDelegate delHandle)
        {
            // Searches the whole subtree, so the first match in depth-first order wins when names
            // repeat.
            Transform tr = UnityHelper.FindTheChildNode(gameObject, buttonName);
            if (tr == null)
            {
                Debug.LogWarning(GetType().Name + ": node not found, " + buttonName);
                return;
            }
            // This is an assignment, not +=, so each registration replaces any earlier handler on
            // that node.
            EventTriggerListener.Get(tr.gameObject).onClick = delHandle;
        }

        /// <summary>
        /// 打开UI窗体
        /// </summary>
        protected void OpenUIForm(string uiFormName, object data = null)
        {
            UIManager.GetInstance().ShowUIForms(uiFormName, data);
        }

        /// <summary>
        /// 关闭当前UI窗体（窗体名 = 类名最后一个'_'之后的部分）
        /// </summary>
        protected void CloseUIForm()
        {
            // For example, a class named UI_Interface_Quest closes the window named "Quest".
            UIManager.GetInstance().CloseUIForms(UnityHelper.GetUIName(GetType().Name));
        }

        /// <summary>
        /// 显示语言
        /// </summary>
        public string Show(int id)
        {
            return LanguageMgr.GetInstance().ShowText(id);
        }
        #endregion
    }
}
