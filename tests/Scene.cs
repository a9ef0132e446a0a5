using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, the shipped localization settings and a game server with no
/// answers.
/// </summary>
public abstract class Scene
{
    protected static readonly GameServer ourServer = new GameServer();

    protected Scene()
    {
        Engine.Clear();
        MessageCenter.ourInstance = new MessageCenter();
        ourServer.myRoutes.Clear();
        ourServer.myRequests.Clear();
        NetworkManager.OutGameServerURL = ourServer.myAddress;
        FacebookPicture.ourPictureURL = "http://" + ourServer.myAddress + "/{0}/picture";
        UseSettings(Resources.Load<LocalizationSettings>("LocalizationSettings"));
    }

    /// <summary>Settings as the game ships them; the next use of Language loads with them.</summary>
    protected static void UseSettings(LocalizationSettings aSettings)
    {
        Language.settings = aSettings;
        typeof(Language).GetField("availableLanguages", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static void WriteSheet(string aName, string someXml)
    {
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "static_data", "localization", LOCALIZATION.ASSETS.ENTRY_PREFIX + aName + ".xml"), someXml);
    }

    protected static string Console(Action anAction)
    {
        TextWriter lOut = System.Console.Out;
        StringWriter lCaught = new StringWriter();
        System.Console.SetOut(lCaught);
        try
        {
            anAction();
        }
        finally
        {
            System.Console.SetOut(lOut);
        }
        return lCaught.ToString();
    }
}
