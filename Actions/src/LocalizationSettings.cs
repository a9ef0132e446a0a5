using UnityEngine;

/// <summary>
/// Settings asset: the sheets to load, and how the starting language is picked.
/// </summary>
[System.SerializableAttribute]
public class LocalizationSettings : ScriptableObject
{
    public string[] sheetTitles;
    public bool useSystemLanguagePerDefault;
    public string defaultLangCode;
}
