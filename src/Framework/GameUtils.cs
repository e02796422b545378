using UnityEngine;

public static class GameUtils
{
    /// <summary>
    /// The text of the resource of that name, or null when there is none.
    /// </summary>
    public static string ReadResourceText(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>(name);
        return asset != null ? asset.text : null;
    }

    public static void Log(string text)
    {
        Debug.Log(text);
    }
}
