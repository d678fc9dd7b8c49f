// Stand-in for I2 Localization (I2.Loc): terms read from the game's own terms file, the TextAsset
// "I2Languages" (src/Resources/I2Languages.txt): UTF-8, tab separated, a first line
// "Key<TAB>English<TAB>French...", then one term a line (key, then its text in each language;
// \n in a text stands for a line break, \t for a tab, \\ for a backslash). GetTranslation gives the
// current language's text, else the first language's, else the term itself, so a caller can
// always format what it gets. Own code.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string DefaultLanguage = "English";

        private static List<string> languages;
        private static Dictionary<string, string[]> terms;
        private static string currentLanguage = DefaultLanguage;

        static LocalizationManager()
        {
            Engine.OnReset += () =>
            {
                languages = null;
                terms = null;
                currentLanguage = DefaultLanguage;
            };
        }

        /// The language texts come in. Setting an empty name is ignored.
        public static string CurrentLanguage
        {
            get { return currentLanguage; }
            // Setting the language here only stores the name, spelled as its column spells it or
            // kept as given; I2 Localization also relocalizes the scene's localized components
            // when the language changes.
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                EnsureLoaded();
                int column = languages.FindIndex(l => string.Equals(l, value, StringComparison.OrdinalIgnoreCase));
                currentLanguage = column >= 0 ? languages[column] : value;
            }
        }

        /// <summary>
        /// FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters and
        /// localParametersRoot are ignored in this stub, unlike I2 Localization, which uses them to
        /// fix right-to-left text and fill in parameters; only overrideLanguage is used.
        /// </summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0,
                bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null,
                string overrideLanguage = null)
        {
            EnsureLoaded();
            if (Term == null) return null;
            string[] texts;
            if (!terms.TryGetValue(Term, out texts)) return Term;
            int column = languages.IndexOf(overrideLanguage ?? currentLanguage);
            if (column >= 0 && column < texts.Length && texts[column].Length > 0) return texts[column];
            if (texts.Length > 0 && texts[0].Length > 0) return texts[0];
            return Term;
        }

        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0,
                bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null,
                string overrideLanguage = null)
        {
            return GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters,
                localParametersRoot, overrideLanguage);
        }

        private static void EnsureLoaded()
        {
            if (terms != null) return;
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            var asset = Resources.Load<TextAsset>("I2Languages");
            if (asset == null)
            {
                Debug.LogError("I2 Localization: no I2Languages terms file in Resources");
                return;
            }
            string[] lines = asset.text.Replace("\r\n", "\n").Split('\n');
            if (lines.Length == 0) return;
            string[] header = lines[0].TrimStart('\uFEFF').Split('\t');
            for (int i = 1; i < header.Length; i++) languages.Add(header[i].Trim());
            for (int n = 1; n < lines.Length; n++)
            {
                if (lines[n].Length == 0) continue;
                string[] cells = lines[n].Split('\t');
                var texts = new string[languages.Count];
                for (int i = 0; i < texts.Length; i++) texts[i] = i + 1 < cells.Length ? Unescape(cells[i + 1]) : "";
                terms[cells[0]] = texts;
            }
        }

        private static string Unescape(string cell)
        {
            if (cell.IndexOf('\\') < 0) return cell;
            var result = new StringBuilder(cell.Length);
            for (int i = 0; i < cell.Length; i++)
            {
                char c = cell[i];
                if (c == '\\' && i + 1 < cell.Length)
                {
                    char next = cell[i + 1];
                    if (next == 'n')
                    {
                        result.Append('\n');
                        i++;
                        continue;
                    }
                    if (next == 't')
                    {
                        result.Append('\t');
                        i++;
                        continue;
                    }
                    if (next == '\\')
                    {
                        result.Append('\\');
                        i++;
                        continue;
                    }
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
