/*
 * Exposes the language sheets to the rest of the game. CurrentLanguage, AvailableLanguages,
 * SwitchLanguage and Get first call LoadOnFirstUse, which loads while the available list is still
 * null. Get searches the current entry sheets and falls back to the key itself, while Lookup loads
 * per-language assets from Resources. SwitchLanguage tells the callbacks registered through
 * ReceiveLocalization only when the switch took effect.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The public half of Language: the first use loads the sheets.
/// </summary>
public static partial class Language
{
    private static List<Action<LanguageCode>> receivers = new List<Action<LanguageCode>>();

    public static LanguageCode CurrentLanguage
    {
        get
        {
            LoadOnFirstUse();
            return currentLanguage;
        }
    }

    public static List<LanguageCode> AvailableLanguages
    {
        get
        {
            LoadOnFirstUse();
            // ConvertAll builds a new list on every read, so callers can change it freely;
            // Enum.Parse throws if a stored name is not a LanguageCode member.
            return availableLanguages.ConvertAll(l => (LanguageCode)Enum.Parse(typeof(LanguageCode), l));
        }
    }

    public static void SwitchLanguage(LanguageCode code, MonoBehaviour caller)
    {
        LoadOnFirstUse();
        DoSwitch(code);
        // If the switch did not take effect, the language stays as it was and no receiver is told.
        if (currentLanguage != code)
        {
            return;
        }
        // ToArray snapshots the list, so a receiver can register another callback during the loop
        // without breaking enumeration.
        foreach (var receiver in receivers.ToArray())
        {
            receiver(code);
        }
    }

    /// <summary>
    /// Registers the callback that hears a switch, once however often it is called.
    /// </summary>
    public static Action<LanguageCode> ReceiveLocalization(Action<LanguageCode> callback)
    {
        if (!receivers.Contains(callback))
        {
            receivers.Add(callback);
        }
        // Delegate equality means the returned delegate is the stored one, which may be an equal
        // but different instance from the argument.
        return receivers[receivers.IndexOf(callback)];
    }

    public static string Get(string key)
    {
        LoadOnFirstUse();
        // The first sheet, in the order Values enumerates, that holds the key wins when a key
        // appears in several sheets.
        foreach (Hashtable sheet in currentEntrySheets.Values)
        {
            if (sheet.ContainsKey(key))
            {
                // Each entry is a Hashtable keyed by LanguageCode; a language missing from an
                // entry gives null, not the key.
                return (string)((Hashtable)sheet[key])[currentLanguage];
            }
        }
        // Unknown keys come back unchanged, so UILabel.Localize leaves an untranslated label's
        // text as it is.
        return key;
    }

    public static UnityEngine.Object Lookup(string name)
    {
        return Lookup(name, CurrentLanguage);
    }

    /// <summary>
    /// The localized asset of that name in that language, or null.
    /// </summary>
    public static UnityEngine.Object Lookup(string name, LanguageCode language)
    {
        // For DE and "Greeting" this loads static_data/localization/DE/Greeting; Resources.Load
        // returns null when nothing is there.
        return Resources.Load("static_data/localization/" + language + "/" + name);
    }

    public static void CopyMembers(UnityEngine.Object target, UnityEngine.Object source, bool withNonPublic)
    {
        // withNonPublic adds private and protected fields; static fields are never copied.
        var flags = BindingFlags.Instance | BindingFlags.Public | (withNonPublic ? BindingFlags.NonPublic : 0);
        foreach (FieldInfo field in source.GetType().GetFields(flags))
        {
            // Fields declared on a type the target does not derive from are skipped, so only
            // fields the two share are copied.
            if (field.DeclaringType.IsInstanceOfType(target))
            {
                field.SetValue(target, field.GetValue(source));
            }
        }
    }

    /// <summary>
    /// Calls the named public method on the target, or on every MonoBehaviour when it is null.
    /// </summary>
    public static void SendMonoMessage(UnityEngine.Object target, string methodString, params object[] parameters)
    {
        // Unity's == also treats a destroyed object as null, so that case falls through to the
        // broadcast overload too.
        if (target == null)
        {
            SendMonoMessage(methodString, parameters);
            return;
        }
        // GetMethod(string) throws AmbiguousMatchException when overloads share the name, and
        // Invoke throws when the parameters do not fit.
        MethodInfo methodInfo = target.GetType().GetMethod(methodString);
        if (methodInfo != null && methodInfo.IsPublic && !methodInfo.IsStatic)
        {
            methodInfo.Invoke(target, parameters);
        }
    }

    public static LanguageCode LanguageNameToCode(SystemLanguage name)
    {
        switch (name)
        {
            case SystemLanguage.English:
                return LanguageCode.EN;
            case SystemLanguage.German:
                return LanguageCode.DE;
        }
        // Only English and German map; every other system language gives None.
        return LanguageCode.None;
    }

    private static void LoadOnFirstUse()
    {
        // availableLanguages doubles as the load marker: the load runs whenever it is still null.
        if (availableLanguages == null)
        {
            LoadAvailableLanguages();
        }
    }
}
