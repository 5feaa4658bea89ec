// Stand-in for the Unity engine's application, input and settings classes: what the scripts in
// src/ call, with the state kept in memory for the host (example/) to drive and print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int targetFrameRate;

        // The host loads the asked-for scene after the frame.
        public static void LoadLevel(int index) => PlayerLoop.sceneToLoad = index;
        public static void LoadLevel(string name) => PlayerLoop.sceneToLoad = name;

        public static void OpenURL(string url) => PlayerLoop.printed.Add("open " + url);
        public static void Quit() => PlayerLoop.printed.Add("quit");
    }

    // In memory.
    public class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> stored = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => stored.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => stored[key] = value;
        public static void DeleteAll() => stored.Clear();
    }

    // 800x480 unless the host sets them.
    public class Screen
    {
        public static int width = 800, height = 480;
    }

    public class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // Touches measure y up from the bottom; the host sets them.
    public class Input
    {
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => PlayerLoop.keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keysDown.Contains(key);
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Escape }

    public class QualitySettings
    {
        public static int vSyncCount;
    }

    public class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
    }
}
