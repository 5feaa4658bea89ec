// Stand-in for Unity's player loop, for the host (example/) and the tests only: it loads a scene
// and runs a frame, calling the scripts' message methods as Unity would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // What the last frame drew, and lines (URLs, a quit, ads) for the host to print.
        public static readonly List<string> drawn = new List<string>(), printed = new List<string>();
        // The frame's click in GUI coordinates and the keys that went down in it, both cleared
        // after the frame; the keys held, which the host clears after its frame command.
        public static Vector2? click;
        public static readonly List<KeyCode> keys = new List<KeyCode>(), keysDown = new List<KeyCode>();
        // A build index or a scene name, asked for during the frame.
        public static object sceneToLoad;

        internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<(IEnumerator routine, float due)> waiting = new List<(IEnumerator, float)>();

        // Clears all objects; the host then builds the scene's.
        public static void LoadScene(string name)
        {
            objects.Clear();
            waiting.Clear();
            sceneToLoad = null;
            Application.loadedLevelName = name;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (var w in waiting.Where(w => w.due <= Time.time).ToList())
            {
                waiting.Remove(w);
                Resume(w.routine);
            }
            drawn.Clear();
            GUI.matrix = Matrix4x4.identity;
            behaviours.ForEach(b => Call(b, "OnGUI"));
            click = null;
            keysDown.Clear();
            // A finger that began this frame is held from the next.
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Input.touches[i].phase = TouchPhase.Stationary;
                }
            }
        }

        // Runs a coroutine to its next yield; a WaitForSeconds puts off the one after.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static void Call(MonoBehaviour b, string message)
        {
            b.GetType().GetMethod(message, flags, System.Type.EmptyTypes)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
