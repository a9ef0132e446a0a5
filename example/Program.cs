// The start: it does the hosts' part (Unity's and PlayMaker's) for the game's scripts through the
// stand-ins in stubs/, and prints what each component shows. It starts the game-server stand-in and
// points NetworkManager.OutGameServerURL at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using ProtoBuf;
using SerializableData;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// A single server is shared by every section, so routes set in Screens are still there until
    /// Social clears them.
    /// </summary>
    private static GameServer ourServer;

    public static void Main()
    {
        // The server must exist first: its address feeds NetworkManager and the picture URL
        // template before any component builds a request.
        ourServer = new GameServer();
        NetworkManager.OutGameServerURL = ourServer.myAddress;
        FacebookPicture.ourPictureURL = "http://" + ourServer.myAddress + "/{0}/picture";
        // The order matters: Screens restores the /potw/get route it removes, and Social then
        // clears every route.
        Localization();
        Screens();
        Social();
        Audio();
        Data();
        // The server is stopped only after every section that sends requests has run.
        ourServer.Stop();
    }

    private static void Show(string aTitle, params object[] someValues)
    {
        // Values are joined with " | " after a two-space indent, e.g. Show("x", 1, 2) prints "  x:
        // 1 | 2".
        Console.WriteLine("  " + aTitle + ": " + string.Join(" | ", someValues));
    }

    private static bool HasTexture(IngamePicture aPicture)
    {
        // GetComponent returns null when there is no Renderer, so this throws for a picture
        // without one; the week and popup pictures get a MeshRenderer for that reason.
        Material lMaterial = aPicture.GetComponent<Renderer>().material;
        return lMaterial != null && lMaterial.mainTexture != null;
    }

    private static void Localization()
    {
        Console.WriteLine("== Localization");
        // The first read of CurrentLanguage triggers the sheet load through LoadOnFirstUse.
        Show("language", Language.CurrentLanguage, "available " + string.Join(",", Language.AvailableLanguages));
        Engine.Spawn<LangDemo>("LangDemo");
        Engine.Step();
        // ourDrawn is read after the Step, so it holds what was drawn in the frames run so far.
        Show("LangDemo draws", Engine.ourDrawn.ToArray());
        // The click on DE is followed by two Steps before the drawn texts are read again.
        Engine.Click("DE");
        Engine.Step();
        Engine.Step();
        Show("after the click on DE", Engine.ourDrawn.ToArray());

        // ActiveTillLoad and Language.Lookup match assets by name, not by object, so "Greeting" is
        // what matters here.
        TextAsset lGreeting = new TextAsset { name = "Greeting", text = "(not localized)" };
        LocalizedAsset lLocalized = Engine.Spawn<LocalizedAsset>("LocalizedGreeting", a => a.localizeTarget = lGreeting);
        // lLocalized == null uses Unity's equality, which is true once the component has been
        // destroyed.
        Show("LocalizedAsset", lGreeting.text, "component gone: " + (lLocalized == null));

        // While this loader lives, ActiveTillLoad.Active() is true, and asset names handed to its
        // StartQueue wait for its OnDestroy.
        ActiveTillLoad lLoad = Engine.Spawn<ActiveTillLoad>("Loading");
        TextAsset lQueued = new TextAsset { name = "Greeting", text = "(not localized)" };
        Engine.Spawn<LocalizedAsset>("QueuedGreeting", a => a.localizeTarget = lQueued);
        // Read before the loader goes away, to compare with the text after it.
        Show("while loading", lQueued.text);
        // The loader's OnDestroy lowers the active count and localizes each loaded object whose
        // name was queued, except the per-language assets themselves.
        Object.Destroy(lLoad);
        Show("after the load", lQueued.text);

        // Localizer.GetText replaces "{" + key + "}" with each value, so this entry fills a
        // {language} placeholder with "Deutsch".
        Engine.Spawn<CacheLanguageStrings>("LanguageStrings", c => c.myDictionary["language"] = "Deutsch");
        // The label is spawned before the popup so it can be handed to it.
        UILabel lLabel = Engine.Spawn<UILabel>("LanguageLabel");
        Engine.Spawn<ConfirmLanguagePopup>("ConfirmLanguagePopup", p => p.myLanguageLabel = lLabel);
        Show("ConfirmLanguagePopup", lLabel.text);
        // Switching back to EN notifies every registered receiver and leaves English for the later
        // sections, as long as the switch takes effect.
        Language.SwitchLanguage(LanguageCode.EN, lLocalized);
        Engine.Clear();
    }

    private static void Screens()
    {
        Console.WriteLine("== Screens");
        // The three panels are printed after each message to see which ones the popup left active.
        GameObject lFailed = new GameObject("Failed"), lLoading = new GameObject("Loading"), lSuccess = new GameObject("Success");
        Engine.Spawn<DoingServerWorkPopup>("ServerWorkPopup", p => { p.myFailed = lFailed; p.myLoading = lLoading; p.mySuccess = lSuccess; });
        foreach (EMessageType lType in new[] { EMessageType.ChangeToEnglish_Successful, EMessageType.ChangeToEnglish_Failed })
        {
            // SendMessage reaches only listeners registered for that exact type, and does nothing
            // when there are none.
            MessageCenter.ourInstance.SendMessage(new EventMessage(lType));
            Show("server-work popup after " + lType, "failed " + lFailed.activeSelf, "loading " + lLoading.activeSelf, "success " + lSuccess.activeSelf);
        }

        // The keys match UserProfile's field names, since JsonUtility maps them by name;
        // myTotalWinnings 1234567 is the value the reset later rewrites to 2000000.
        string lProfile = "{\"myStringId\":\"1001\",\"myNickname\":\"Ballkid\",\"myFacebookId\":\"5001\",\"myIsAdmin\":true,\"myLevel\":7,\"myXP\":250,\"myRequiredXP\":1000,\"myRank\":1,"
            + "\"myMatchesPlayed\":20,\"myMatchesWon\":7,\"myTournamentsWon\":2,\"myCurrentWinningStreak\":3,\"myBiggestWinningStreak\":5,\"myTotalBallsScored\":1234,\"myTotalWinnings\":1234567,\"myCurrentBall\":\"PYRO\",\"mySkinNr\":1}";
        // The profile request also carries ?id=1001 after this path, taken from the session user's
        // myStringId.
        ourServer.myRoutes["/user/profile"] = lProfile;
        // mySecondsToReset 90061 is 86400 + 3600 + 60 + 1, one day, one hour, one minute and one
        // second, so ourNextResetSpan lands that far after DateTime.UtcNow.
        ourServer.myRoutes["/potw/get"] = "{\"myPlayers\":[{\"myNick\":\"Topspin\",\"myFacebookId\":\"5002\",\"myRank\":3,\"myWeekWinnings\":98765,\"myWeekHighscore\":4321}],\"mySecondsToReset\":90061}";
        // The admin set gets the same body as a get, so SetPlayerOfTheWeek also leaves the same
        // player list.
        ourServer.myRoutes["/potw/set"] = ourServer.myRoutes["/potw/get"];
        // The body for the picture URL that the template gives for id 5002.
        ourServer.myRoutes["/5002/picture"] = "Topspin's picture";
        // The Session must exist with myStringId set before GetUserProfileFromWeb, which runs its
        // coroutine on this component and puts that id into the query.
        Session lSession = Engine.Spawn<Session>("Session", s => s.myUser = new UserProfile { myStringId = "1001" });
        // On success myUser is replaced by the parsed profile and LocalProfileDataChanged is sent;
        // on failure only a log line appears.
        UserProfile.GetUserProfileFromWeb();
        Engine.Spawn<FacebookOrganizer>("FacebookOrganizer");

        // MenuToRoot.GoToMenu compares these GameObject names with the name it is given, so
        // "Player_of_the_Week" must match exactly.
        GameObject lMainMenu = new GameObject("Main"), lWeekMenu = new GameObject("Player_of_the_Week");
        Engine.Spawn<MenuToRoot>("VisualObjects", m => m.myMenus.AddRange(new[] { lMainMenu, lWeekMenu }));
        Dictionary<string, UILabel> lLabels = new Dictionary<string, UILabel>();
        // Each label is also kept by name, so the output below can read it back.
        Func<string, UILabel> lLabel = n => lLabels[n] = Engine.Spawn<UILabel>(n);
        GameObject lWeekLoading = new GameObject("WeekLoading"), lWeekRoot = new GameObject("WeekRoot"), lWeekFailed = new GameObject("WeekFailed");
        // Only the loading root starts active; the result and failure roots start hidden.
        lWeekRoot.SetActive(false);
        lWeekFailed.SetActive(false);
        PlayerOfTheWeekScreen lWeek = Engine.Spawn<PlayerOfTheWeekScreen>("PlayerOfTheWeek", s =>
        {
            s.myWeeklyWinningsLabel = lLabel("Winnings");
            s.myWeeklyHighscoreLabel = lLabel("Highscore");
            s.myNameLabel = lLabel("Name");
            s.myRankLabel = lLabel("Rank");
            s.myTimeLeftLabel = lLabel("TimeLeft");
            // A MeshRenderer is added because IngamePicture.SetPicture writes to
            // GetComponent<Renderer>().material.
            s.myPicture = Engine.Spawn<IngamePicture>("WeekPicture", i => i.gameObject.AddComponent<MeshRenderer>());
            s.myLoadingRoot = lWeekLoading;
            s.myPlayerOfTheWeekRoot = lWeekRoot;
            s.myFailedRoot = lWeekFailed;
        });
        // Prints which menu is active once the screen has been spawned.
        Show("menus", "Main " + lMainMenu.activeSelf, "Player_of_the_Week " + lWeekMenu.activeSelf);
        // The coroutine runs on the screen's component; on success it fills
        // ASyncPlayerOfTheWeek.ourPlayers and ourNextResetSpan and sends
        // PlayerOfTheWeekRequestSuccess, on error it sends PlayerOfTheWeekRequestFailed.
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Engine.Step();
        Show("player of the week", lLabels["Winnings"].text, lLabels["Highscore"].text, lLabels["Name"].text, lLabels["Rank"].text, "panel " + lWeekRoot.activeSelf, "picture textured " + HasTexture(lWeek.myPicture));
        // myRequests lists the paths the server has received so far.
        Show("time left", lLabels["TimeLeft"].text, "server had: " + string.Join(", ", ourServer.myRequests));
        // The body is kept in lWeekAnswer so the route can be restored at the end of Screens;
        // until then the get path has no route.
        ourServer.myRoutes.TryRemove("/potw/get", out string lWeekAnswer);
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Show("failed request", "failed panel " + lWeekFailed.activeSelf, "loading " + lWeekLoading.activeSelf);
        // A BoxCollider is added before the retry button is used, and the button is given the
        // screen it retries on.
        PlayerOfTheWeekRetryButton lRetry = Engine.Spawn<PlayerOfTheWeekRetryButton>("Retry", r => { r.gameObject.AddComponent<BoxCollider>(); r.myPlayerOfTheWeekScr = lWeek; });
        // GameObject.SendMessage calls every method named OnClick on the retry object's
        // components.
        lRetry.gameObject.SendMessage("OnClick");
        Show("after retry", "failed panel " + lWeekFailed.activeSelf, "panel " + lWeekRoot.activeSelf, lLabels["Name"].text);

        PlayerProfile lProfileScreen = Engine.Spawn<PlayerProfile>("PlayerProfile", p =>
        {
            p.myLevelLabel = lLabel("Level");
            p.myNameLabel = lLabel("ProfileName");
            p.myMatchesWonLabel = lLabel("MatchesWon");
            p.myWinPercentageLabel = lLabel("WinPercentage");
            p.myTournamentsWonLabel = lLabel("TournamentsWon");
            p.myWinStreakLabel = lLabel("WinStreak");
            p.myBallsScoredLabel = lLabel("BallsScored");
            p.myTotalWinningsLabel = lLabel("TotalWinnings");
            p.myRankTitleLabel = lLabel("RankTitle");
            p.myIDLabel = lLabel("ID");
            p.myAchievementsUnlockedLabel = lLabel("AchievementsUnlocked");
            p.myExperienceLabel = lLabel("Experience");
            p.myExperienceBar = Engine.Spawn<UISprite>("ExperienceBar");
            p.myPicture = Engine.Spawn<IngamePicture>("ProfilePicture");
            p.myBall = Engine.Spawn<MeshRenderer>("Ball");
            p.myAchievements = new List<AchiStruct>();
            // Fifteen achievement slots, each with its own new Material, so a change to one slot's
            // material leaves the others alone.
            for (int i = 0; i < 15; i++)
                p.myAchievements.Add(new AchiStruct { myRenderer = Engine.Spawn<MeshRenderer>("Achievement" + i, r => r.material = new Material()) });
        });
        List<object> lShown = new List<object>();
        // Label names in the order they are printed.
        foreach (string lName in new[] { "ID", "WinPercentage", "Level", "Experience", "MatchesWon", "TournamentsWon", "WinStreak", "BallsScored", "ProfileName", "TotalWinnings", "RankTitle", "AchievementsUnlocked" })
            lShown.Add(lLabels[lName].text);
        Show("profile", lShown.ToArray());
        // For comparison with fillAmount, the profile JSON has myXP 250 of myRequiredXP 1000, a
        // quarter.
        Show("profile", "XP bar " + lProfileScreen.myExperienceBar.fillAmount, "ball material " + lProfileScreen.myBall.material.name);

        GameObject lResetButton = new GameObject("ResetButton"), lResetLoading = new GameObject("ResetLoading");
        PlayerResetRoot lReset = Engine.Spawn<PlayerResetRoot>("PlayerReset", r => { r.myResetButton = lResetButton; r.myLoading = lResetLoading; });
        // The new body turns 1234567 into 2000000, so the TotalWinnings label shows whether the
        // reset click fetched the profile again.
        ourServer.myRoutes["/user/profile"] = lProfile.Replace("1234567", "2000000");
        lReset.ClickButton();
        Show("after the reset click", "button " + lResetButton.activeSelf, "spinner " + lResetLoading.activeSelf, lLabels["TotalWinnings"].text);

        // myFacebookId 5003 has no picture route, unlike 5002, and myCoins is set here while the
        // week JSON leaves it at 0.
        Player lPlayer = new Player { myNick = "Lobber", myFacebookId = "5003", myRank = 2, myCoins = 300, myCurrentWinningStreak = 4, myTournamentsWon = 1, myTotalWinnings = 5000, myMatchesWon = 9, myWinStatPercent = 45.5f, myTotalBallsScored = 12, myCurrentBall = "0", mySkinNr = 1 };
        AD_ProfilePopup lPopupData = Engine.Spawn<AD_ProfilePopup>("ProfilePopupData", a => a.myPlayer = lPlayer);
        PlayerProfilePopup lPopup = Engine.Spawn<PlayerProfilePopup>("PlayerProfilePopup", p =>
        {
            p.myPopup = lPopupData;
            p.myPicture = Engine.Spawn<IngamePicture>("PopupPicture", i => i.gameObject.AddComponent<MeshRenderer>());
            p.myRankLabel = lLabel("PopupRank");
            p.myRankTitleLabel = lLabel("PopupRankTitle");
            p.myCoinBalanceLabel = lLabel("PopupCoins");
            p.myWinStreakLabel = lLabel("PopupWinStreak");
            p.myTournamentsWonLabel = lLabel("PopupTournaments");
            p.myTotalWinningsLabel = lLabel("PopupWinnings");
            p.myNameLabel = lLabel("PopupName");
            p.myMatchesWonLabel = lLabel("PopupMatches");
            p.myWinPercentageLabel = lLabel("PopupWinPercentage");
            p.myBall = Engine.Spawn<MeshRenderer>("PopupBall");
        });
        Show("profile popup", lLabels["PopupName"].text, lLabels["PopupRank"].text, lLabels["PopupCoins"].text, lLabels["PopupWinPercentage"].text, "picture id " + lPopup.myPicture.myFacebookId, "picture textured " + HasTexture(lPopup.myPicture));
        // Reads the ball's material and its main texture by name; mainTexture must be set, or
        // .name throws.
        Show("profile popup ball", lPopup.myBall.material.name, lPopup.myBall.material.mainTexture.name);
        // Restores the get route removed above.
        ourServer.myRoutes["/potw/get"] = lWeekAnswer;
        Engine.Clear();
    }

    private static void Social()
    {
        Console.WriteLine("== Social");
        // Social starts with no routes, so no earlier body answers its requests.
        ourServer.myRoutes.Clear();
        FacebookOrganizer lOrganizer = Engine.Spawn<FacebookOrganizer>("FacebookOrganizer");
        Engine.Spawn<MyLoginHandler>("LoginHandler");
        // The three texts fill a share; ourFeeds collects the feeds that get posted.
        lOrganizer.PreShareToFacebook("I reached level 7!", "Level up", "Ballkid");
        // Serializes the last entry of FB.ourFeeds, which is this share's feed if it was posted.
        Show("posted", JsonSerializer.Serialize(FB.ourFeeds[FB.ourFeeds.Count - 1]));

        FacebookPicture lPicture = new FacebookPicture();
        lPicture.SetGameCenterPicture(new Texture2D { name = "photo_1" }, "/photos/1.png");
        Material lFirst = lPicture.myPicture;
        // The second call replaces myPicture; lFirst == null then reports, through Unity's
        // equality, whether the first material was destroyed.
        lPicture.SetGameCenterPicture(new Texture2D { name = "photo_2" }, "/photos/2.png");
        Show("picture", lPicture.myPicture.mainTexture.name, "shader " + lPicture.myPicture.shader.name, "first material destroyed: " + (lFirst == null));
        // Asks for the player's photo at the binding's default small path; myPhotoRequests records
        // each request.
        lPicture.LoadGameCenterPicture(GameCenterBinding.playerIdentifier(), GameCenterBinding.smallPlayerPhotoDefaultPath());
        Show("Game Center photo asked for", string.Join(",", GameCenterManager.instance.myPhotoRequests));

        // The name mixes a hyphen, an apostrophe, spaces and a digit.
        User lUser = new User { UserName = "Anna-Lena O'Brien 2" };
        Show("user", lUser.UserName);
        // The id, id string, URL and name are printed after IsGameCenter to show what it set.
        lUser.IsGameCenter();
        Show("Game Center user", lUser.myUserID, lUser.myUserIDString, lUser.myURL, lUser.UserName);
        Engine.Clear();
    }

    private static void Audio()
    {
        Console.WriteLine("== Audio");
        // Two buses and three sound groups, named as the actions below address them.
        MasterAudio lAudio = Engine.Spawn<MasterAudio>("MasterAudio", m =>
        {
            m.groupBuses.Add(new GroupBus { busName = "Music" });
            m.groupBuses.Add(new GroupBus { busName = "Effects" });
            foreach (string lName in new[] { "Theme", "Kick", "Cheer" })
                m.soundGroups.Add(new SoundGroup { name = lName });
        });
        // Builds a snapshot of every bus and group, with its volume and any muted, paused or
        // soloed flags, then the ducking switch and its sound types.
        Func<string> lState = () =>
        {
            List<string> lParts = new List<string>();
            foreach (GroupBus b in lAudio.groupBuses)
                lParts.Add(b.busName + " " + b.volume + (b.isMuted ? " muted" : "") + (b.isPaused ? " paused" : "") + (b.isSoloed ? " soloed" : ""));
            foreach (SoundGroup g in lAudio.soundGroups)
                lParts.Add(g.name + " " + g.volume + (g.isMuted ? " muted" : "") + (g.isPaused ? " paused" : "") + (g.isSoloed ? " soloed" : ""));
            lParts.Add("ducking " + lAudio.EnableMusicDucking + " [" + string.Join(",", lAudio.musicDuckingSounds.ConvertAll(d => d.soundType)) + "]");
            return string.Join("; ", lParts);
        };
        // The actions run in list order on one shared MasterAudio, first on a single named bus or
        // group and then on all, so each printed line shows the state built up so far.
        List<FsmStateAction> lActions = new List<FsmStateAction>
        {
            new MasterAudioBusMute { busName = "Music" }, new MasterAudioBusMute { allBuses = true },
            new MasterAudioBusUnmute { busName = "Music" }, new MasterAudioBusUnmute { allBuses = true },
            new MasterAudioBusPause { busName = "Effects" }, new MasterAudioBusPause { allBuses = true },
            new MasterAudioBusUnpause { busName = "Effects" }, new MasterAudioBusUnpause { allBuses = true },
            new MasterAudioBusSolo { busName = "Music" }, new MasterAudioBusSolo { allBuses = true },
            new MasterAudioBusUnsolo { busName = "Music" }, new MasterAudioBusUnsolo { allBuses = true },
            new MasterAudioGroupMute { soundGroupName = "Kick" }, new MasterAudioGroupMute { allGroups = true },
            new MasterAudioGroupPause { soundGroupName = "Kick" }, new MasterAudioGroupPause { allGroups = true },
            new MasterAudioGroupSolo { soundGroupName = "Cheer" }, new MasterAudioGroupSolo { allGroups = true },
            new MasterAudioDuckingAddGroup { soundGroupName = "Cheer" }, new MasterAudioDuckingRemoveGroup { soundGroupName = "Cheer" },
            new MasterAudioDuckingToggle { enableDucking = false },
            new MasterAudioBusFade { busName = "Music", targetVolume = 0f, fadeTime = 0f }, new MasterAudioBusFade { allBuses = true, targetVolume = 0.5f, fadeTime = 0f },
            new MasterAudioFadeOutAllOfSound { soundGroupName = "Theme", fadeTime = 0f }, new MasterAudioFadeOutAllOfSound { allGroups = true, fadeTime = 0f },
        };
        // OnEnter alone drives each action here; Finished tells whether it ended on entry or would
        // keep running.
        foreach (FsmStateAction lAction in lActions)
        {
            lAction.OnEnter();
            Show(lAction.GetType().Name + (lAction.Finished ? " finished" : " running"), lState());
        }
        // A one-second fade of Effects to volume 1, followed by Steps below.
        new MasterAudioBusFade { busName = "Effects", targetVolume = 1f, fadeTime = 1f }.OnEnter();
        for (int i = 0; i < 4; i++)
        {
            // Steps of 0.25 seconds, so four of them cover the fade's one second.
            Engine.Step(0.25f);
            Show("bus fade frame " + (i + 1), "Effects vol " + lAudio.groupBuses[1].volume);
        }

        GameObject lPanel = new GameObject("Panel"), lSubPanel = new GameObject("SubPanel");
        // The panel starts at scale (2, 2, 1), and the scale tween below aims at (1, 1, 1).
        lPanel.transform.localScale = new Vector3(2f, 2f, 1f);
        // The tween actions find this root through FindObjectOfType, and GetVariable gives
        // default(T) for a name that is missing or unset.
        Engine.Spawn<VDGUIRoot>("GUIRoot", r =>
        {
            r.myVariables["Panel"] = lPanel;
            r.myVariables["SubPanel"] = lSubPanel;
            r.myVariables["PanelStart"] = new Vector3(0f, -300f, 0f);
            // Only SubPanel is listed as a sub-screen; both tweens below run with
            // disableIfSubScreen on each target.
            r.SubScreenGameObjects.Add(lSubPanel);
        });
        foreach (string lTarget in new[] { "Panel", "SubPanel" })
        {
            VDGUI_iTweenMoveTo lMove = new VDGUI_iTweenMoveTo { myGameObjectVarible = lTarget, myFSMVarible = "PanelStart", disableIfSubScreen = true, usePreviousStateGameObject = true, time = 1f, disableWhenFinished = true };
            lMove.OnEnter();
            VDGUI_iTweenScaleTo lScale = new VDGUI_iTweenScaleTo { myGameObjectVarible = lTarget, disableIfSubScreen = true, usePreviousStateGameObject = true, vectorScale = new Vector3(1f, 1f, 1f), time = 0.5f };
            lScale.OnEnter();
            Show("tweens on " + lTarget, "move start " + lMove.startPosition.Value, "previous " + lMove.usePreviousStateGameObject.Value, "finished " + lMove.Finished,
                "scale start " + lScale.StartScale.Value, "previous " + lScale.usePreviousStateGameObject.Value, "finished " + lScale.Finished);
        }
        // Four quarter-second steps span the move's one-second time and twice the scale's half
        // second.
        for (int i = 0; i < 4; i++)
        {
            Engine.Step(0.25f);
            Show("panel frame " + (i + 1), "position " + lPanel.transform.position, "scale " + lPanel.transform.localScale, "active " + lPanel.activeSelf);
        }

        ObjectAnimation lSpinner = Engine.Spawn<ObjectAnimation>("Spinner", a =>
        {
            // A sharedMaterial is set because the output reads its "_MainTex" texture offset.
            a.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            a.rotationSpeedY = 90f;
            a.uvSpeedU = 0.6f;
        });
        GameObject lBall = new GameObject("Ball");
        lBall.transform.position = new Vector3(-4f, 2f, 5f);
        // target, targetZ and smoothTime are set before the first Step, and the camera position is
        // printed after each half-second step.
        SmoothFollow lCamera = Engine.Spawn<SmoothFollow>("Camera", c => { c.target = lBall.transform; c.targetZ = -10f; c.smoothTime = 0.5f; });
        for (int i = 0; i < 3; i++)
        {
            Engine.Step(0.5f);
            Show("frame " + (i + 1), "spinner rotation " + lSpinner.transform.rotation.eulerAngles, "offset " + lSpinner.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex"),
                "camera " + lCamera.transform.position);
        }
        Engine.Clear();
    }

    private static void Data()
    {
        Console.WriteLine("== Saved data");
        // One entry per list, with an enum state, a timer flag and a string key, to check that
        // they survive the round trip.
        CurrentBallLevelList lBalls = new CurrentBallLevelList { myList = new List<CurrentBallLevel> { new CurrentBallLevel { myCurrentIndex = 2, myOnTimer = true, myState = ShopLevelState.WAITING, myLockKey = "apex" } } };
        ExerciseList lExercises = new ExerciseList { myList = new List<CurrentExerciseLevel> { new CurrentExerciseLevel { myCurrentIndex = 1, myState = ShopLevelState.EQUIPPED } } };
        // Held through the PopupMessage base type, so Save prints its inner value through
        // ValueUntyped and, after loading, its ItemType name.
        PopupMessage lGym = new PopupMessage<GymPopupMessage> { Value = new GymPopupMessage { myExercise = GymExercises.FOCUS, myLocation = "Gym" } };
        PopupMessage lBall = new PopupMessage<BallPopupMessage> { Value = new BallPopupMessage { myBallBrand = BallBrands.OLYMP, myBallIndex = 3, myItem = "Skin" } };
        // Each call serializes, reads back and prints the value before and after.
        Save(lBalls);
        Save(lExercises);
        Save(lGym);
        Save(lBall);
    }

    private static void Save<T>(T aValue)
    {
        MemoryStream lStream = new MemoryStream();
        // protobuf-net writes the value into memory.
        Serializer.Serialize(lStream, aValue);
        // Rewinding is needed; reading from the end would find no data to deserialize.
        lStream.Position = 0;
        T lLoaded = Serializer.Deserialize<T>(lStream);
        // IncludeFields is needed because these types expose public fields, which System.Text.Json
        // skips by default.
        JsonSerializerOptions lOptions = new JsonSerializerOptions { IncludeFields = true };
        // For a PopupMessage only its inner value is printed; for T = PopupMessage, typeof(T).Name
        // gives the base name, so the loaded side adds ItemType.Name to show the concrete type
        // that came back.
        object lShown = aValue is PopupMessage lMessage ? lMessage.ValueUntyped : aValue;
        object lShownLoaded = lLoaded is PopupMessage lLoadedMessage ? lLoadedMessage.ItemType.Name + " " + JsonSerializer.Serialize(lLoadedMessage.ValueUntyped, lOptions) : JsonSerializer.Serialize(lLoaded, lOptions);
        // lStream.Length is the serialized byte count; the rewind moves Position but leaves Length
        // as it is.
        Show(typeof(T).Name + " saved as " + lStream.Length + " bytes", JsonSerializer.Serialize(lShown, lOptions), "loaded back: " + lShownLoaded);
    }
}
