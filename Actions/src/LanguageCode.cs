/// <summary>
/// The sheet's language codes; None, the default, means no language.
/// </summary>
public enum LanguageCode
{
	None,
	EN,
	DE,
}
