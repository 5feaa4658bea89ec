// Stand-in for the level-progress package: the current level's name, and a profile that stores
// a level's values in PlayerPrefs.
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevel
    {
        // The level being played. Here each level is loaded by its scene's name, so the name that a
        // caller sets before a load is the loaded scene's.
        public static string currentLevelName
        {
            get => Application.loadedLevelName;
            set { }
        }
    }

    public class MadLevelProfile
    {
        public static void SetLevelBoolean(string levelName, string property, bool value) => PlayerPrefs.SetInt(levelName + "_" + property, value ? 1 : 0);
        public static void SetCompleted(string levelName, bool completed) => SetLevelBoolean(levelName, "completed", completed);
    }
}
