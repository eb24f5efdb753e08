using UnityEngine;

public static class SFun
{
    /// <summary>
    /// The first descendant with that name, active or not, searched depth first; null when none.
    /// </summary>
    public static GameObject getChildGameObject(this GameObject fromGameObject, string withName)
    {
        Transform t = fromGameObject.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (child.name == withName)
                return child;
            GameObject found = child.getChildGameObject(withName);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Children are detached at once, so views rebuilt in the same frame do not find them.
    /// </summary>
    public static void DestroyChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            child.SetParent(null);
            Object.Destroy(child.gameObject);
        }
    }

    public static string FirstLetterToUpper(string str)
    {
        return char.ToUpper(str[0]) + str.Substring(1);
    }

    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        T result = component.GetComponent<T>();
        if (result == null)
            result = component.gameObject.AddComponent<T>();
        return result;
    }
}
