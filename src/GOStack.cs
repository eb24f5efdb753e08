using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A fixed pool of inactive copies of a prefab under a parent; an active copy is in use.
/// </summary>
public class GOStack
{
    private List<GameObject> items = new List<GameObject>();

    public GOStack(GameObject prefab, int count, GameObject parent)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = Object.Instantiate(prefab);
            go.transform.SetParent(parent.transform);
            go.SetActive(false);
            items.Add(go);
        }
    }

    /// <summary>
    /// Returns a copy not in use, still inactive, or null when all are in use.
    /// </summary>
    public GameObject Get()
    {
        foreach (GameObject go in items)
        {
            if (!go.activeSelf)
                return go;
        }
        return null;
    }
}
