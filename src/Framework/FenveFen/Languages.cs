using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's languages and the one chosen (kept in PlayerPrefs).
/// </summary>
public static class Languages
{
    #region Types
    public enum Language
    {
        English,
        Russian,
        German,
        French,
        Spanish,
        Italian,
        Portuguese
    }

    public delegate void LangCallback(Language lang);
    #endregion

    #region Events
    public static event LangCallback OnLangChange;
    #endregion

    #region Globals
    private const string LANGUAGE_KEY = "language";

    /// <summary>
    /// The supported languages and their codes (the columns of the strings file).
    /// </summary>
    public static readonly Dictionary<Language, string> languages = new Dictionary<Language, string>
    {
        { Language.English, "en" },
        { Language.Russian, "ru" }
    };
    #endregion

    #region Methods
    public static Language GetLanguage()
    {
        return (Language)Enum.Parse(typeof(Language), PlayerPrefs.GetString(LANGUAGE_KEY, Language.English.ToString()));
    }

    public static void SetLanguage(Language lang)
    {
        PlayerPrefs.SetString(LANGUAGE_KEY, lang.ToString());
        PlayerPrefs.Save();
        if (OnLangChange != null)
        {
            OnLangChange(lang);
        }
    }
    #endregion
}
