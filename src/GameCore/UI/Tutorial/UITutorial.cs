/*
 * Records in PlayerPrefs that tutorials were skipped by saving 1 under Tutorials_Skipped.
 */
using UnityEngine;
using GameCore.Common;

namespace GameCore.UI.Tutorial
{
    public class UITutorial : MonoBehaviour
    {
        public static void OnSkipTutorialsStatic()
        {
            SaveManager.SetSaveInt(SaveManager.Keys.Tutorials_Skipped, 1);
        }
    }
}
