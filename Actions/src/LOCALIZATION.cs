/// <summary>
/// Names and messages the localization uses.
/// </summary>
public static class LOCALIZATION
{
	public static class SETTINGS
	{
		public const string CONFIG_ASSET = "LocalizationSettings";
	}

	public static class ASSETS
	{
		public const string ENTRY_PREFIX = "Lang_";
	}

	/// <summary>
	/// Messages with {0} take one argument through string.Format; LANG_NOT_SUPPORTED takes none and
	/// can be logged as is.
	/// </summary>
	public static class ERRORS
	{
		public const string SHEET_NOT_FOUND = "Localization sheet {0} not found in Resources.";
		public const string NO_KEY_ATTRIBUTE = "An entry of sheet {0} has no key and is dropped.";
		public const string PARSE_XML = "Could not parse a localization sheet: {0}";
		public const string DEFAULT_LANG_NOT_FOUND = "The default language {0} lacks text for an entry.";
		public const string LANG_NOT_SUPPORTED = "That language has no text; the language stays as it is.";
	}

	public static class CONSTANTS
	{
		public const string CHANGED_CALLBACK = "OnLanguageChanged";
		/// <summary>
		/// Matches ActiveTillLoad's public StartQueue method, which SendMonoMessage can invoke by
		/// name to queue an asset name.
		/// </summary>
		public const string STARTQUEUE = "StartQueue";
	}
}
