// Stand-in for the Unity engine's resources: text files in Resources/ beside the running assembly.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        // Resources/<path>.* as a TextAsset; null when there is no such file.
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder))
                return null;
            string[] files = Directory.GetFiles(folder, path + ".*");
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) as T;
        }
    }
}
