using UnityEngine;

public static class GL_Tools
{
    /// <summary>
    /// 挂到父节点下并归零 (position, rotation zero, scale one)
    /// </summary>
    public static void TransformMakeZero(Transform t, Transform parent)
    {
        t.SetParent(parent);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
