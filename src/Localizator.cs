using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key from Resources/strings.txt, one "key=value" per line.
/// </summary>
public static class Localizator
{
    private static Dictionary<string, string> texts;

    /// <summary>
    /// An unknown key comes back as itself.
    /// </summary>
    public static string s(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("strings").text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
