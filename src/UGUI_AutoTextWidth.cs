/*
 * Sets the RectTransform's width to the Text's preferred width and keeps its height. Callers rerun
 * Awake after changing the text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文本宽度自适应：把 Text 的宽度设为文字的宽度（改了文字后再调用 Awake）
/// </summary>
public class UGUI_AutoTextWidth : MonoBehaviour
{
    public void Awake()
    {
        Text text = GetComponent<Text>();
        RectTransform rect = GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(text.preferredWidth, rect.sizeDelta.y);
    }
}
