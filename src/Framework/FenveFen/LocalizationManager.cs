using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's strings in the current language, read from Resources/Strings.txt:
/// lines of "alias;text;text...", the first line naming the language code of each column.
/// </summary>
public static class LocalizationManager
{
    #region Globals
    private const string STRINGS_RESOURCE = "Strings";
    private const char SEPARATOR = ';';

    // language code -> alias -> text
    private static Dictionary<string, Dictionary<string, string>> m_Strings;
    #endregion

    #region Methods
    /// <summary>
    /// The string for the current language; an unknown alias is returned as it is.
    /// </summary>
    public static string GetString(string alias)
    {
        if (m_Strings == null)
        {
            Load();
        }

        string text;
        if (m_Strings[Languages.languages[Languages.GetLanguage()]].TryGetValue(alias, out text))
        {
            return text;
        }
        return alias;
    }

    private static void Load()
    {
        m_Strings = new Dictionary<string, Dictionary<string, string>>();
        using (StringReader reader = new StringReader(Resources.Load<TextAsset>(STRINGS_RESOURCE).text))
        {
            string[] codes = reader.ReadLine().Split(SEPARATOR);
            for (int i = 1; i < codes.Length; i++)
            {
                m_Strings[codes[i]] = new Dictionary<string, string>();
            }

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split(SEPARATOR);
                for (int i = 1; i < codes.Length && i < cells.Length; i++)
                {
                    m_Strings[codes[i]][cells[0]] = cells[i];
                }
            }
        }
    }
    #endregion
}
