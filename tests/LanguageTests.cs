/*
 * Checks the localization code: LangDemo's drawn buttons and labels and its switch on a click, and
 * LocalizedAsset's swap of a TextAsset's text either at once or when the loading object goes. It
 * also covers ConfirmLanguagePopup's filled label and how the starting language is chosen from
 * LocalizationSettings and the system language. Bad sheets, keyless entries and unsupported
 * switches must be logged and skipped. Sheets are written as XML between HEAD and TAIL, and the
 * text that Console returns for a call is matched against the LOCALIZATION.ERRORS formats.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LanguageTests : Scene
{
    /// <summary>
    /// HEAD and TAIL wrap entries into a whole sheet; each entry has a key attribute and one
    /// element per language code.
    /// </summary>
    private const string HEAD = "<LocalizedEntrySheet><entrylist>";
    private const string TAIL = "</entrylist></LocalizedEntrySheet>";

    private static LocalizationSettings Settings(string aDefault, params string[] someSheets)
    {
        return new LocalizationSettings { sheetTitles = someSheets, defaultLangCode = aDefault };
    }

    [Fact]
    public void LangDemoDrawsTheLanguagesAndSwitchesOnAClick()
    {
        Engine.Spawn<LangDemo>("LangDemo");
        Engine.Step();
        // The first frame draws one button per language, then the labels, with & and <b> kept as
        // plain text.
        Assert.Equal(new[] { "Button: DE", "Button: EN", "Label: LangDemo.ChangedLanguage", "Label: Hello", "Label: Play & win", "Label: Good <b>luck</b>" }, Engine.ourDrawn);

        // The click is queued for the next frame, whose OnGUI handles it and logs the change.
        // Because ourDrawn is cleared every Step, one more Step is needed to see the labels
        // redrawn in German.
        Engine.Click("DE");
        string lLog = Console(() => Engine.Step());
        Engine.Step();
        Assert.Contains("LangDemo.ChangedLanguage : DE", lLog);
        Assert.Equal(LanguageCode.DE, Language.CurrentLanguage);
        Assert.Contains("Label: Hallo", Engine.ourDrawn);
    }

    [Fact]
    public void LocalizedAssetSwapsItsTargetAtOnceOrWhenTheLoadEnds()
    {
        // With DE current and nothing loading, the asset writes the German text into its target as
        // it wakes and then destroys itself, so its reference compares equal to null.
        Language.SwitchLanguage(LanguageCode.DE, null);
        TextAsset lNow = new TextAsset { name = "Greeting", text = "-" };
        LocalizedAsset lAsset = Engine.Spawn<LocalizedAsset>("Now", a => a.localizeTarget = lNow);
        Assert.Equal("Willkommen auf dem Platz!", lNow.text);
        Assert.True(lAsset == null);

        Language.SwitchLanguage(LanguageCode.EN, null);
        // While an ActiveTillLoad object lives, the swap waits; destroying that object is what
        // lets the pending asset write the English text.
        ActiveTillLoad lLoad = Engine.Spawn<ActiveTillLoad>("Loading");
        TextAsset lLater = new TextAsset { name = "Greeting", text = "-" };
        Engine.Spawn<LocalizedAsset>("Later", a => a.localizeTarget = lLater);
        Assert.Equal("-", lLater.text);
        Object.Destroy(lLoad);
        Assert.Equal("Welcome to the court!", lLater.text);

        Language.SwitchLanguage(LanguageCode.DE, null);
        TextAsset lAgain = new TextAsset { name = "Greeting", text = "-" };
        Engine.Spawn<LocalizedAsset>("Again", a => a.localizeTarget = lAgain);
        Assert.Equal("Willkommen auf dem Platz!", lAgain.text);

        // A LocalizedAsset with no target only logs a message.
        Assert.Contains("no target specified", Console(() => Engine.Spawn<LocalizedAsset>("NoTarget")));
    }

    [Fact]
    public void ConfirmLanguagePopupFillsThePlaceholders()
    {
        // The dictionary entry is set before the popup spawns, so the popup finds "English" when
        // it wakes and puts it into the label's text.
        Engine.Spawn<CacheLanguageStrings>("Strings", c => c.myDictionary["language"] = "English");
        UILabel lLabel = Engine.Spawn<UILabel>("Label");
        Engine.Spawn<ConfirmLanguagePopup>("Popup", p => p.myLanguageLabel = lLabel);
        Assert.Equal("The game will be shown in English. Continue?", lLabel.text);
    }

    [Fact]
    public void TheStartingLanguageFollowsTheSettings()
    {
        UseSettings(Settings("DE", "Main"));
        Assert.Equal(LanguageCode.DE, Language.CurrentLanguage);

        // An unknown default code falls back to the first available language.
        UseSettings(Settings("XX", "Main"));
        Assert.Equal(Language.AvailableLanguages[0], Language.CurrentLanguage);

        WriteSheet("English", HEAD + "<entry key=\"a\"><EN>a</EN></entry>" + TAIL);
        UseSettings(Settings("DE", "English"));
        // The English sheet has only EN text, so the DE default is refused with a logged error and
        // EN is used. The error is captured while CurrentLanguage is read inside Console.
        Assert.Contains(string.Format(LOCALIZATION.ERRORS.DEFAULT_LANG_NOT_FOUND, "DE"), Console(() => Assert.Equal(LanguageCode.EN, Language.CurrentLanguage)));

        UseSettings(new LocalizationSettings { sheetTitles = new[] { "Main" }, useSystemLanguagePerDefault = true });
        // systemLanguage is set after UseSettings and still decides the result. A system language
        // with no sheet text, French below, falls back to the first available language.
        Application.systemLanguage = SystemLanguage.German;
        Assert.Equal(LanguageCode.DE, Language.CurrentLanguage);

        UseSettings(new LocalizationSettings { sheetTitles = new[] { "Main" }, useSystemLanguagePerDefault = true });
        Application.systemLanguage = SystemLanguage.French;
        Assert.Equal(Language.AvailableLanguages[0], Language.CurrentLanguage);
        // Set back to English so later tests do not start from French.
        Application.systemLanguage = SystemLanguage.English;
    }

    [Fact]
    public void BadSheetsAndKeylessEntriesAreSkipped()
    {
        // Broken closes EN with a DE tag, so its XML fails to parse; Keyless has one entry without
        // a key.
        WriteSheet("Broken", HEAD + "<entry key=\"x\"><EN>broken</DE></entry>" + TAIL);
        WriteSheet("Keyless", HEAD + "<entry><EN>lost</EN></entry><entry key=\"kept\"><EN>&lt;kept&gt;</EN></entry>" + TAIL);
        string lLog = Console(() => UseSettingsAndLoad(Settings("EN", "Missing", "Broken", "Keyless", "Main")));
        Assert.Contains(string.Format(LOCALIZATION.ERRORS.SHEET_NOT_FOUND, "Missing"), lLog);
        Assert.Contains(string.Format(LOCALIZATION.ERRORS.NO_KEY_ATTRIBUTE, "Keyless"), lLog);
        // PARSE_XML is formatted with an empty detail so that only its fixed text is matched.
        Assert.Contains(string.Format(LOCALIZATION.ERRORS.PARSE_XML, ""), lLog);
        // The Broken entry was never loaded, so Get returns the key itself. The escaped entity in
        // the kept entry comes back decoded, and Main still loads after the bad sheets.
        Assert.Equal("x", Language.Get("x"));
        Assert.Equal("<kept>", Language.Get("kept"));
        Assert.Equal("Hello", Language.Get("Demo_Text1"));
    }

    [Fact]
    public void ASwitchToALanguageWithNoTextOnlyWarns()
    {
        WriteSheet("English", HEAD + "<entry key=\"a\"><EN>a</EN></entry>" + TAIL);
        UseSettings(Settings("EN", "English"));
        // Only languages that have text in the loaded sheets are available.
        Assert.Equal(new[] { LanguageCode.EN }, Language.AvailableLanguages);
        List<LanguageCode> lHeard = new List<LanguageCode>();
        Language.ReceiveLocalization(lHeard.Add);
        string lLog = Console(() => Language.SwitchLanguage(LanguageCode.DE, null));
        Assert.Contains(LOCALIZATION.ERRORS.LANG_NOT_SUPPORTED, lLog);
        Assert.Equal(LanguageCode.EN, Language.CurrentLanguage);
        // The refused switch never reaches the listener registered through ReceiveLocalization.
        Assert.Empty(lHeard);
    }

    private static void UseSettingsAndLoad(LocalizationSettings aSettings)
    {
        // UseSettings and the read of CurrentLanguage both run inside the caller's Console call,
        // so errors logged by either are captured.
        UseSettings(aSettings);
        Assert.Equal(LanguageCode.EN, Language.CurrentLanguage);
    }
}
