// Stand-in for Prime31's plug-ins, Facebook and Game Center: sign-in services that can't be had here.
// Plain: the login answers as the host set it, a feed post is recorded and logged, and Game Center has
// one local player whose photo requests are recorded. Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Prime31
{
    public class P31Error
    {
        public string message;
    }
}

namespace P31RestKit
{
    /// <summary>Holds the namespace the scripts import; they call nothing in it.</summary>
    public class P31RestKitNamespace
    {
    }
}

namespace P31RestKit.Json
{
    /// <summary>Holds the namespace the scripts import; they call nothing in it.</summary>
    public class P31JsonNamespace
    {
    }
}

public static class P31Util
{
    public static string AddThousandsSeparator(long aValue)
    {
        return aValue.ToString("#,0", CultureInfo.InvariantCulture);
    }
}

public enum P31FacebookMediaSource
{
    IMAGE
}

public static class FB
{
    /// <summary>What the next login answers; the host sets it.</summary>
    public static bool ourLoginSucceeds = true;
    /// <summary>Every feed post, its arguments by name.</summary>
    public static readonly List<Dictionary<string, string>> ourFeeds = new List<Dictionary<string, string>>();

    public static void Login(Action<bool> aCallback)
    {
        aCallback(ourLoginSucceeds);
    }

    public static void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture, P31FacebookMediaSource mediaSource, string actionName)
    {
        ourFeeds.Add(new Dictionary<string, string> { { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption }, { "linkDescription", linkDescription }, { "picture", picture }, { "mediaSource", mediaSource.ToString() }, { "actionName", actionName } });
        Debug.Log("FB.Feed: " + linkName + " - " + linkCaption + " - " + linkDescription + " " + picture + " " + link);
    }
}

public static class GameCenterBinding
{
    public static string ourAlias = "LocalPlayer";
    public static string ourIdentifier = "G:1000";
    public static string ourPhotoPath = "/photos/G1000_small.png";

    public static string playerAlias()
    {
        return ourAlias;
    }

    public static string playerIdentifier()
    {
        return ourIdentifier;
    }

    public static string smallPlayerPhotoDefaultPath()
    {
        return ourPhotoPath;
    }
}

public class GameCenterManager
{
    public static readonly GameCenterManager instance = new GameCenterManager();
    /// <summary>The player ids whose photos were asked for.</summary>
    public readonly List<string> myPhotoRequests = new List<string>();

    public void loadPhotoForPlayerID(string aPlayerID, bool aLargePhoto)
    {
        myPhotoRequests.Add(aPlayerID);
    }
}
