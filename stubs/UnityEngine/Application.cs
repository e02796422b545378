// Stand-in for the Unity engine's application, device and storage classes on this machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static event Action quitting;

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
        }

        /// <summary>
        /// Only raises quitting, and the process keeps running, whereas Unity's Quit also ends the
        /// player.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class SystemInfo
    {
        // One id for this machine: its machine-id where there is one, else its name.
        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which gives the current window's size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Random
    {
    }

    /// <summary>
    /// Integer preferences kept as key=value lines in a file under persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, int> Read()
        {
            Dictionary<string, int> prefs = new Dictionary<string, int>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int split = line.LastIndexOf('=');
                    prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            }
            return prefs;
        }

        public static int GetInt(string key)
        {
            Read().TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in prefs)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
