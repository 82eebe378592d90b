// Stand-in for the game engine's animation, sound, camera, saved settings, scenes, immediate-mode
// GUI and UI components (not the engine itself), written from what the game's scripts call. Nothing
// is drawn or heard: each keeps only the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;

        internal override Component Clone()
        {
            var a = (Animator)base.Clone();
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Sprite : Object { }

    /// <summary>Saved ints, read from the file that the player names and written on each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                    values[kv[0]] = int.Parse(kv[1]);
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            if (values.TryGetValue(key, out int old) && old == value) return;
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class GUI
    {
        internal static string pressed;
        /// <summary>Presses the button with this label during the next OnGUI; false if none took it.</summary>
        public static bool Press(string label)
        {
            taken = false;
            pressed = label;
            Engine.Frame();
            return taken;
        }
        static bool taken;

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static void EndScrollView() { }

        public static bool Button(Rect position, string text)
        {
            if (pressed == null || pressed != text) return false;
            pressed = null;
            taken = true;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        /// <summary>Drops every scene object at the end of the frame and builds the named scene.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
