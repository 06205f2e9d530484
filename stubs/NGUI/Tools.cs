// Stand-in for the NGUI UI kit: NGUITools (AddChild, FindInParents) and BetterList<T>.
using UnityEngine;

public static class NGUITools
{
    // Instantiates the prefab under parent with its local position, rotation and scale reset.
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

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}

public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
            if (buffer != null && size > 0) buffer.CopyTo(grown, 0);
            buffer = grown;
        }
        buffer[size++] = item;
    }
}
