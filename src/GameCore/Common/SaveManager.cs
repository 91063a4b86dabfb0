/*
 * Reads and writes integer settings in Unity's PlayerPrefs, using each enum value's name as the
 * key; a missing key yields the given default.
 */
using UnityEngine;

namespace GameCore.Common
{
    public static class SaveManager
    {
        public enum Keys
        {
            Halloween_Multiplier,
            Tutorials_Skipped
        }

        public static int GetSaveInt(Keys key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key.ToString(), defaultValue);
        }

        public static void SetSaveInt(Keys key, int value)
        {
            PlayerPrefs.SetInt(key.ToString(), value);
        }
    }
}
