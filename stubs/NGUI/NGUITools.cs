// Stand-in for the NGUI UI package: NGUITools, the helpers that add a child object under a parent
// and destroy one.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab as a child of parent, at the parent's origin with no
    /// rotation and unit scale, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Destroys the object at the end of the frame; a game object (or the one of a
    /// transform) is first taken out of its parent, so it leaves the parent's children at once.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is Transform) obj = ((Transform)obj).gameObject;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }
}
