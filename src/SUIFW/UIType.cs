namespace SUIFW
{
    /// <summary>
    /// UI窗体的类型：位置、显示方式、透明度
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucency;
    }

    /// <summary>
    /// UI窗体的位置类型：普通、固定、弹出
    /// </summary>
    public enum UIFormType
    {
        Normal,
        Fixed,
        PopUp
    }

    /// <summary>
    /// UI窗体的显示方式：普通、反向切换（栈）
    /// </summary>
    public enum UIFormShowMode
    {
        Normal,
        ReverseChange
    }

    /// <summary>
    /// UI窗体的透明度（弹出窗体的遮罩）：完全透明、不能穿透、可以穿透
    /// </summary>
    public enum UIFormLucenyType
    {
        Lucency,
        ImPenetrable,
        Pentrate
    }

    /// <summary>
    /// 语言（与 ELanguage 顺序一致）
    /// </summary>
    public enum Language
    {
        EN,
        CN
    }
}
