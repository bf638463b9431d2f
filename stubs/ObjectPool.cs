// Stand-in for the object-pooling package that the scripts call: Spawn on a prefab and Recycle on
// an instance, as extension methods.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, Stack<GameObject>> recycled = new Dictionary<GameObject, Stack<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    /// <summary>Reuses a recycled instance of the prefab or instantiates one, then places and activates it.</summary>
    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        GameObject instance;
        if (recycled.TryGetValue(prefab.gameObject, out var stack) && stack.Count > 0)
            instance = stack.Pop();
        else
        {
            instance = Object.Instantiate(prefab.gameObject);
            prefabOf[instance] = prefab.gameObject;
        }
        instance.transform.position = position;
        instance.SetActive(true);
        return instance.GetComponent<T>();
    }

    /// <summary>Deactivates the object and keeps it for the next Spawn of its prefab.</summary>
    public static void Recycle(this GameObject instance)
    {
        instance.SetActive(false);
        if (!prefabOf.TryGetValue(instance, out var prefab)) return;
        if (!recycled.ContainsKey(prefab)) recycled[prefab] = new Stack<GameObject>();
        recycled[prefab].Push(instance);
    }
}
