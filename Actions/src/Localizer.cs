using System;
using System.Collections.Generic;

/// <summary>
/// Texts of the current language, with their placeholders filled.
/// </summary>
public static class Localizer
{
	public static string GetText(string aKey)
	{
		return Language.Get(aKey);
	}

	/// <summary>
	/// Fills each {name} placeholder with the value of that name.
	/// </summary>
	public static string GetText(string aKey, Dictionary<string, object> someValues)
	{
		string lText = Language.Get(aKey);
		foreach (KeyValuePair<string, object> lValue in someValues)
		{
			lText = lText.Replace("{" + lValue.Key + "}", Convert.ToString(lValue.Value));
		}
		return lText;
	}

	public static string GetTextFormat(string aKey, params object[] someArguments)
	{
		return string.Format(Language.Get(aKey), someArguments);
	}

	/// <summary>
	/// Replaces the label's text, taken as a key, by its localized text.
	/// </summary>
	public static void Localize(this UILabel aLabel)
	{
		aLabel.text = GetText(aLabel.text);
	}
}
