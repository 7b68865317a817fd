// Stand-in for the I2 Localization package (I2.Loc): terms are looked up in
// Resources/I2Languages.csv (a header "Key,<language>,...", then a term and its texts a row) for
// the current language; a term with no row or no text gives the term itself.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static Dictionary<string, string[]> s_terms;
        private static string[] s_languages;

        /// <summary>
        /// Setting this only stores the name, and labels keep their text until their OnLocalize
        /// runs again; in I2 the setter also re-localizes every Localize component at once.
        /// </summary>
        public static string CurrentLanguage { get; set; } = "English";

        internal static string GetTranslation(string term)
        {
            if (term == null) return null;
            if (s_terms == null) Load();
            int column = Array.IndexOf(s_languages, CurrentLanguage);
            if (column > 0 && s_terms.TryGetValue(term, out string[] row) && column < row.Length && row[column].Length > 0)
                return row[column];
            return term;
        }

        private static void Load()
        {
            s_terms = new Dictionary<string, string[]>();
            s_languages = new string[0];
            TextAsset csv = Resources.Load("I2Languages", typeof(TextAsset)) as TextAsset;
            if (csv == null) return;
            List<string[]> rows = ParseCsv(csv.text);
            if (rows.Count == 0) return;
            s_languages = rows[0];
            for (int i = 1; i < rows.Count; i++)
                if (rows[i].Length > 0 && rows[i][0].Length > 0) s_terms[rows[i][0]] = rows[i];
        }

        /// <summary>Rows of fields; a quoted field may hold commas, line breaks and doubled quotes.</summary>
        private static List<string[]> ParseCsv(string text)
        {
            List<string[]> rows = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    fields.Add(field.ToString()); field.Clear();
                    rows.Add(fields.ToArray()); fields.Clear();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || fields.Count > 0) { fields.Add(field.ToString()); rows.Add(fields.ToArray()); }
            return rows;
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string Term) { return LocalizationManager.GetTranslation(Term); }
    }
}
