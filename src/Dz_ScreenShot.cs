/*
 * Keeps an Image that receives a sprite loaded from Resources at the moment of death. Awake
 * creates a child Image when none is assigned, and sharing is forwarded to Dz_FB_View.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 死亡瞬间截图与分享 (这里没有画面, 截图是占位图)
/// </summary>
public class Dz_ScreenShot : Mono_Singleton<Dz_ScreenShot>
{
    public Image _saveScreenShotImage;

    private void Awake()
    {
        if (_saveScreenShotImage == null)
        {
            GameObject go = new GameObject("ScreenShot");
            go.transform.SetParent(transform);
            _saveScreenShotImage = go.AddComponent<Image>();
        }
    }

    public void TakeDeathMomentScreenShot()
    {
        _saveScreenShotImage.sprite = Resources.Load<Sprite>("ScreenShot");
    }

    public void Share()
    {
        Mono_Singleton<Dz_FB_View>._instance.ShareFB();
    }
}
