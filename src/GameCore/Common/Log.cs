/*
 * Writes text to Unity's log through Debug.Log; both methods do exactly the same.
 */
using UnityEngine;

namespace GameCore.Common
{
    public static class Log
    {
        public static void Write(string text)
        {
            Debug.Log(text);
        }

        public static void WriteToScreen(string text)
        {
            Debug.Log(text);
        }
    }
}
