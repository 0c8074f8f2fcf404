/*
 * Shows the "touch" child and hides "slide" when the stored input type is Click, and does the
 * reverse for any other type, each time Refresh runs.
 */
using UnityEngine;

public class Dz_Scene_ControlMode : MonoBehaviour {
    bool isTouch;

    internal void Refresh() {
        var trans_touch = this.gameObject.transform.Find("touch");
        var trans_slide = this.gameObject.transform.Find("slide");

        bool isClickMode = GL_CoreData._instance._inputType == EInputType.Click;
        trans_touch.gameObject.SetActive(isClickMode);
        trans_slide.gameObject.SetActive(!isClickMode);
    }
}
