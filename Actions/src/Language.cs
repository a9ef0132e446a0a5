using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections;
using System.Reflection;

public static partial class Language
{
    /// <summary>
    /// Project-relative path of the settings asset, for editor tooling that writes it.
    /// </summary>
    public static string settingsAssetPath = "/Resources/" + LOCALIZATION.SETTINGS.CONFIG_ASSET + ".asset";

    public static LocalizationSettings settings;

    private static List<string> availableLanguages;
    private static LanguageCode currentLanguage;
    private static Dictionary<string, Hashtable> currentEntrySheets;

    // Make sure the settings are loaded on the first access to Language
    static Language()
    {
        // Loads the settings once, on first use of any Language member.
        if (settings == null)
        {
            settings = Resources.Load(LOCALIZATION.SETTINGS.CONFIG_ASSET, typeof(LocalizationSettings)) as LocalizationSettings;
        }

        if (settings == null)
        {
            Debug.LogError(string.Format("Could not load {0}.asset config in Resources folder. This asset is required for localization to work properly!", LOCALIZATION.SETTINGS.CONFIG_ASSET));
        }
		else 
		{
			// The sheet table exists only when settings loaded; without settings it stays null.
			if (currentEntrySheets == null)
				currentEntrySheets = new Dictionary<string, Hashtable>();
		}
    }

    /// <summary>
    /// Rebuilds all sheets from Resources, picks the starting language and lists the languages that
    /// have text.
    /// </summary>
    private static void LoadAvailableLanguages()
    {
        if (settings == null)
        {
            return;
        }

        // Clears first so reloading does not hit duplicate sheet keys in Add.
        currentEntrySheets.Clear();

        var defaultLang = LanguageCode.EN;
        if (!settings.useSystemLanguagePerDefault)
        {
            // On a failed parse TryParse sets defaultLang to the enum default, not EN.
            Enum.TryParse(settings.defaultLangCode, out defaultLang);
        }
        else
        {
            defaultLang = LanguageNameToCode(Application.systemLanguage);
        }

        currentLanguage = defaultLang;
        availableLanguages = new List<string>();

        // Parse enabled sheets from configuration
        foreach (var sheetName in settings.sheetTitles)
        {
            // Lookup XML sheet from path LOCALIZATION.ASSETS
            string entrySheetPath = "static_data/localization/" + LOCALIZATION.ASSETS.ENTRY_PREFIX + sheetName;

            var entrySheetAsset = Resources.Load(entrySheetPath) as TextAsset;

            // A missing sheet is skipped with a warning; the others still load.
            if (entrySheetAsset == null)
            {
                Debug.LogWarning(string.Format(LOCALIZATION.ERRORS.SHEET_NOT_FOUND, sheetName));
                continue;
            }
            else
            {
                // A malformed sheet is skipped whole; entries already parsed from it are
                // discarded.
                try
                {
                    // Parse XML and map entries into sheet object
                    XMLParser powerParser = new XMLParser();
                    XMLNode rootNode = powerParser.Parse(entrySheetAsset.text);
                    XMLNodeList entryNodes = rootNode.GetNode("LocalizedEntrySheet.entrylist").GetNodeList("entry");

                    Hashtable entries = new Hashtable();

                    foreach (XMLNode entryNode in entryNodes)
                    {
                        string key = entryNode.GetValue("key");

                        // Entries without a key cannot be looked up, so they are dropped.
                        if (String.IsNullOrEmpty(key))
                        {
                            Debug.LogWarning(string.Format(LOCALIZATION.ERRORS.NO_KEY_ATTRIBUTE, sheetName));
                            continue;
                        }

                        Hashtable hTable = new Hashtable();
                        // Every language code gets a slot, holding null or empty where the sheet
                        // has no text.
                        foreach (LanguageCode code in System.Enum.GetValues(typeof(LanguageCode)))
                        {
                            hTable.Add(code, entryNode.GetValue(code.ToString()));
                        }

                        // A repeated key throws here and drops the whole sheet through the catch.
                        entries.Add(key, hTable);
                    }

                    currentEntrySheets.Add(sheetName, entries);
                }
                catch (Exception xmlEx)
                {
                    Debug.LogWarning(string.Format(LOCALIZATION.ERRORS.PARSE_XML, xmlEx.Message));
                    continue;
                }
            }
        }

        // Detect available languages
        if (currentEntrySheets == null || currentEntrySheets.Keys.Count <= 0)
        {
            return;
        }

        // Any sheet will do
        var sheet = currentEntrySheets.Values.GetEnumerator();
        sheet.MoveNext();

        Hashtable items = sheet.Current;
		// Gathering available languages for this sheet:
        foreach (DictionaryEntry item in items)
        {
            foreach (LanguageCode langCode in (item.Value as Hashtable).Keys)
            {
                // A language counts as available if any entry has text for it.
                var isEmpty = String.IsNullOrEmpty((string)((Hashtable)item.Value)[langCode]);

                if (!isEmpty && !availableLanguages.Contains(langCode.ToString()))
                {
                    availableLanguages.Add(langCode.ToString());
                }

                if (!settings.useSystemLanguagePerDefault)
                {
                    // If any entry lacks the default language's text, the default is dropped.
                    if (langCode == defaultLang && isEmpty)
                    {
                        Debug.LogWarning(string.Format(LOCALIZATION.ERRORS.DEFAULT_LANG_NOT_FOUND, langCode));
                        currentLanguage = LanguageCode.None;
                    }
                }
                else
                {
                    // Same rule for the system language when it is used as the default.
                    if (LanguageNameToCode(Application.systemLanguage) == langCode && isEmpty)
                    {
                        currentLanguage = LanguageCode.None;
                    }
                }
            }
        }

        if (currentLanguage == LanguageCode.None)
        {
            // Falls back to the first available language; with none, First throws.
            currentLanguage = (LanguageCode)Enum.Parse(typeof(LanguageCode), availableLanguages.First());
        }
    }

    private static void DoSwitch(LanguageCode newLang)
    {
        // Switching to a language without text only warns and keeps the current one.
        if (availableLanguages.Contains(newLang.ToString()))
        {
            currentLanguage = newLang;
            
			SendMonoMessage(LOCALIZATION.CONSTANTS.CHANGED_CALLBACK, currentLanguage);
        }
        else
        {
            Debug.LogWarning(LOCALIZATION.ERRORS.LANG_NOT_SUPPORTED);
        }
    }

    /// <summary>
    /// Calls the named public instance method on every MonoBehaviour, loaded ones and inactive ones
    /// alike; it costs a full object scan.
    /// </summary>
    private static  void SendMonoMessage(string methodString, params object[] parameters)
    {
        MonoBehaviour[] monoBehaviours = (MonoBehaviour[])(Resources.FindObjectsOfTypeAll(typeof(MonoBehaviour)));
        foreach (MonoBehaviour monoBehaviour in monoBehaviours)
        {
            MethodInfo methodInfo = monoBehaviour.GetType().GetMethod(methodString);
            // Static and non-public methods are skipped; argument mismatches throw from Invoke.
            if (methodInfo != null && methodInfo.IsPublic && !methodInfo.IsStatic)
            {
                methodInfo.Invoke(monoBehaviour, parameters);
            }
        }
    }
}
