using UnityEngine;

/// <summary>
/// Demo panel listing languages as buttons and showing three sample strings in the current
/// language.
/// </summary>
public class LangDemo : MonoBehaviour
{
    public GUISkin mySkin;

    void OnGUI()
    {
		if (mySkin != null)
		{
			GUI.skin = mySkin;
		}

        var currentLang = Language.CurrentLanguage;
        GUILayout.BeginVertical("box", GUILayout.Width(Screen.width));

        foreach (var lang in Language.AvailableLanguages)
        {
            // The selected language draws in white, the rest in black.
            GUI.contentColor = (currentLang == lang) ? Color.white : Color.black;

            if (GUILayout.Button(lang.ToString(), GUILayout.Width(Screen.width * .25f)))
            {
                Language.SwitchLanguage(lang, this);
            }
        }
        GUILayout.EndVertical();

        // Called every GUI pass, so the callback is registered on each repaint and event.
        var currentLangDelegate = Language.ReceiveLocalization(ChangedLanguage);
        GUILayout.BeginVertical("box", GUILayout.Width(Screen.width));
        // Shows which object and method received the callback, as "Type.Method".
        GUILayout.Label(currentLangDelegate.Target.GetType().Name + "." + currentLangDelegate.Method.Name); 
        GUILayout.Label(Language.Get("Demo_Text1"));
        GUILayout.Label(Language.Get("Demo_Text2"));
        GUILayout.Label(Language.Get("Demo_Text3"));
        GUILayout.EndVertical();
    }

    void ChangedLanguage(LanguageCode code)
    {
        Debug.Log("LangDemo.ChangedLanguage : " + code);
    }
}
