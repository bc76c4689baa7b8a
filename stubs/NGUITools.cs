// Small working replacement for the NGUI plug-in's NGUITools: only Destroy, which the scripts call.
using UnityEngine;

public static class NGUITools
{
    public static void Destroy(GameObject go)
    {
        Object.Destroy(go);
    }
}
