using UnityEngine;

public static class GL_ConstData
{
    // the layer of the steps' colliders
    public static int LayerMask_Step
    {
        get { return LayerMask.GetMask("Step"); }
    }
}
