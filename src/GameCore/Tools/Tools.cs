/*
 * Small helpers for null-safe activation, current Unix time in seconds, cooldown text,
 * query-string building, localization lookup and sprite material swaps.
 */
using System;
using I2.Loc;
using UnityEngine;

namespace GameCore.Tools
{
    public static class GameTools
    {
        public static void SetObjActive(GameObject go, bool active)
        {
            if (go != null)
                go.SetActive(active);
        }
    }

    public static class TimeTools
    {
        /// <summary>
        /// Read from the local clock in UTC.
        /// </summary>
        public static int ServerTime => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static class StringTools
    {
        private static readonly int[] units = { 86400, 3600, 60, 1 };
        private static readonly string[] words = { "д", "ч", "м", "с" };

        /// <summary>
        /// Shows the two largest units: 90061 seconds gives 1д 1ч, 3725 gives 1ч 2м, 60 gives 1м
        /// 0с, 59 gives 59с, and 0 or less gives an empty string.
        /// </summary>
        public static string SecondsToCooldownTwoShortWord(int seconds)
        {
            for (int i = 0; i < units.Length - 1; i++)
                if (seconds >= units[i])
                    return seconds / units[i] + words[i] + " " + seconds % units[i] / units[i + 1] + words[i + 1];
            return seconds > 0 ? seconds + words[3] : "";
        }
    }

    public static class NetHelper
    {
        public static string AddGetParam(string url, string name, string value)
        {
            // Uses ? before the first parameter and & after that, and escapes the value:
            // AddGetParam("/a", "k", "x y") gives /a?k=x%20y.
            return url + (url.Contains("?") ? "&" : "?") + name + "=" + Uri.EscapeDataString(value);
        }
    }

    public static class I2Loc
    {
        public static string Get(string term)
        {
            // If the lookup gives null, the term itself is returned.
            return LocalizationManager.GetTermTranslation(term) ?? term;
        }
    }

    public static class MaterialsCollection
    {
        public static void SetGrayScale(UI2DSprite sprite)
        {
            sprite.material = Resources.Load<Material>("GrayScale");
        }

        public static void ResetMaterial(UI2DSprite sprite)
        {
            sprite.material = null;
        }
    }
}
