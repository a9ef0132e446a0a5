/*
 * When enabled, fills the label with the localized second part of the language confirmation, using
 * the dictionary held by the scene's CacheLanguageStrings.
 */
using UnityEngine;

public class ConfirmLanguagePopup : MonoBehaviour
{
	public Options myOptions;
	public UILabel myLanguageLabel;
	
	private void OnEnable()
    {
		CacheLanguageStrings lLanguage = MonoBehaviour.FindObjectOfType(typeof(CacheLanguageStrings)) as CacheLanguageStrings;
        myLanguageLabel.text = Localizer.GetText("Confirm_language_part2",lLanguage.myDictionary);
	}
}
