// Stand-in for Unity's application services (UnityEngine): where data is kept, preferences, time,
// the immediate-mode GUI and the log, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder named by PARCHIS_DATA, or .parchis under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PARCHIS_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".parchis");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>There is no browser or store here: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }

        /// <summary>Sends OnApplicationQuit to every live object, as the engine does, and ends the program.</summary>
        public static void Quit()
        {
            foreach (GameObject g in GameObject.Vivos)
                g.SendMessage("OnApplicationQuit");
            Environment.Exit(0);
        }
    }

    /// <summary>Preferences kept in memory and written by Save to prefs.txt under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static string fichero;
        private static Dictionary<string, string> valores;

        private static Dictionary<string, string> Valores
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "prefs.txt");
                if (f != fichero)
                {
                    fichero = f;
                    valores = File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return valores;
            }
        }

        public static bool HasKey(string key) { return Valores.ContainsKey(key); }
        public static int GetInt(string key) { return Valores.TryGetValue(key, out string v) ? int.Parse(v) : 0; }
        public static float GetFloat(string key) { return Valores.TryGetValue(key, out string v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : 0f; }
        public static void SetInt(string key, int value) { Valores[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Valores[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static void Save()
        {
            Dictionary<string, string> v = Valores;
            File.WriteAllLines(fichero, v.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Time
    {
        /// <summary>Seconds of the current frame, set by the player program.</summary>
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum TextAnchor { MiddleLeft, MiddleRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels drawn since the player program last cleared them.</summary>
        public static readonly List<string> Etiquetas = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { Etiquetas.Add(text); }
    }
}
