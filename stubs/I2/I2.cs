// Stand-in for the I2 Localization plug-in: the main translation and the terms of I2Languages.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace I2.Loc
{
    public class Localize
    {
        public static string MainTranslation;
    }

    public static class LocalizationManager
    {
        private static Dictionary<string, string> terms;

        public static string GetTermTranslation(string term)
        {
            terms ??= JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "I2Languages.json")));
            return terms.TryGetValue(term, out string translation) ? translation : null;
        }
    }
}
