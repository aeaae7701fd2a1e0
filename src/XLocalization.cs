using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key, from the key=value lines of Resources/Localization; a key with no text shows as
/// itself.
/// </summary>
public static class XLocalization
{
    static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    texts[line.Substring(0, i)] = line.Substring(i + 1).Trim();
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
