/*
 * Drives the game's profile, player-of-the-week and server-work screens through the test engine
 * and checks the text and objects they show. Each test wraps a UserProfile in a Session, spawns a
 * screen whose fields are filled by the private builder helpers, then fires MessageCenter
 * messages, coroutines or clicks and reads the labels back through myLabels. Routes on the shared
 * GameServer decide what each request returns, and its request log shows which calls were made.
 * The base Scene constructor runs first for every test, so routes and requests always start empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : Scene
{
    /// <summary>
    /// A serialized user that several tests load with JsonUtility. Its 7 wins of 20 matches, 250 of
    /// 1000 XP and 1234567 total winnings give the figures the profile asserts expect.
    /// </summary>
    private const string PROFILE = "{\"myStringId\":\"1001\",\"myNickname\":\"Ballkid\",\"myFacebookId\":\"5001\",\"myLevel\":7,\"myRank\":1,\"myXP\":250,\"myRequiredXP\":1000,\"myMatchesPlayed\":20,\"myMatchesWon\":7,"
        + "\"myTournamentsWon\":2,\"myCurrentWinningStreak\":3,\"myBiggestWinningStreak\":5,\"myTotalBallsScored\":1234,\"myTotalWinnings\":1234567,\"myCurrentBall\":\"ATEK\",\"mySkinNr\":2}";
    /// <summary>
    /// One weekly player with 90061 seconds to reset. That is 86400 + 3600 + 60 + 1, so the screen
    /// is expected to read 1d 1h 1m.
    /// </summary>
    private const string WEEK = "{\"myPlayers\":[{\"myNick\":\"Topspin\",\"myFacebookId\":\"5002\",\"myRank\":3,\"myWeekWinnings\":98765,\"myWeekHighscore\":4321}],\"mySecondsToReset\":90061}";
    /// <summary>
    /// Labels spawned by Label, keyed by their object name, so asserts can read a screen's text
    /// without going through the screen's fields.
    /// </summary>
    private readonly Dictionary<string, UILabel> myLabels = new Dictionary<string, UILabel>();

    public ScreenTests()
    {
        // Every test in this class also has a FacebookOrganizer in the scene, spawned after the
        // base constructor has cleared the engine.
        Engine.Spawn<FacebookOrganizer>("FacebookOrganizer");
    }

    private UILabel Label(string aName)
    {
        // Assigning through the indexer replaces any earlier entry. When two screens use the same
        // name, such as Winnings or Name, the dictionary holds the label spawned most recently.
        return myLabels[aName] = Engine.Spawn<UILabel>(aName);
    }

    private Session Session(UserProfile aUser)
    {
        // Tests keep the returned Session so they can change myUser later, or check that it was
        // replaced or kept.
        return Engine.Spawn<Session>("Session", s => s.myUser = aUser);
    }

    private PlayerProfile Profile()
    {
        // Fills every reference of PlayerProfile inside the spawn callback. The labels go into
        // myLabels under the names the asserts use.
        return Engine.Spawn<PlayerProfile>("Profile", p =>
        {
            p.myIDLabel = Label("ID");
            p.myWinPercentageLabel = Label("Win");
            p.myLevelLabel = Label("Level");
            p.myExperienceLabel = Label("XP");
            p.myMatchesWonLabel = Label("Matches");
            p.myTournamentsWonLabel = Label("Tournaments");
            p.myWinStreakLabel = Label("Streak");
            p.myBallsScoredLabel = Label("Balls");
            p.myNameLabel = Label("Name");
            p.myTotalWinningsLabel = Label("Winnings");
            p.myRankTitleLabel = Label("Title");
            p.myAchievementsUnlockedLabel = Label("Achievements");
            p.myExperienceBar = Engine.Spawn<UISprite>("Bar");
            p.myPicture = Engine.Spawn<IngamePicture>("Picture");
            p.myBall = Engine.Spawn<MeshRenderer>("Ball");
            // Fifteen achievement slots, each renderer with its own new Material. The profile test
            // expects the text Achievements unlocked: 15 for them.
            p.myAchievements = Enumerable.Range(0, 15).Select(i => new AchiStruct { myRenderer = Engine.Spawn<MeshRenderer>("A" + i, r => r.material = new Material()) }).ToList();
        });
    }

    private PlayerOfTheWeekScreen Week()
    {
        // Gives the weekly screen separate loading, content and failed roots, so a test can tell
        // which state it is in from activeSelf.
        return Engine.Spawn<PlayerOfTheWeekScreen>("Week", s =>
        {
            s.myWeeklyWinningsLabel = Label("Winnings");
            s.myWeeklyHighscoreLabel = Label("Highscore");
            s.myNameLabel = Label("Name");
            s.myRankLabel = Label("Rank");
            s.myTimeLeftLabel = Label("TimeLeft");
            // The picture object gets its own MeshRenderer in the spawn callback.
            s.myPicture = Engine.Spawn<IngamePicture>("Picture", i => i.gameObject.AddComponent<MeshRenderer>());
            s.myLoadingRoot = new GameObject("Loading");
            s.myPlayerOfTheWeekRoot = new GameObject("Root");
            s.myFailedRoot = new GameObject("Failed");
        });
    }

    [Fact]
    public void ServerWorkPopupShowsTheResultUntilDisabled()
    {
        GameObject lFailed = new GameObject("Failed"), lLoading = new GameObject("Loading"), lSuccess = new GameObject("Success");
        DoingServerWorkPopup lPopup = Engine.Spawn<DoingServerWorkPopup>("Popup", p => { p.myFailed = lFailed; p.myLoading = lLoading; p.mySuccess = lSuccess; });
        MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.ChangeToEnglish_Successful));
        // ChangeToEnglish_Successful shows only the success object and ChangeToEnglish_Failed
        // shows only the failed one. Loading stays hidden in both cases.
        Assert.Equal(new[] { false, false, true }, new[] { lFailed.activeSelf, lLoading.activeSelf, lSuccess.activeSelf });
        MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.ChangeToEnglish_Failed));
        Assert.Equal(new[] { true, false, false }, new[] { lFailed.activeSelf, lLoading.activeSelf, lSuccess.activeSelf });

        // Success is already hidden after the failure. So the next assert checks that a disabled
        // popup ignores the later success message instead of showing it again.
        lPopup.gameObject.SetActive(false);
        MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.ChangeToEnglish_Successful));
        Assert.False(lSuccess.activeSelf);
    }

    [Fact]
    public void PlayerOfTheWeekShowsTheServersAnswerAndRetries()
    {
        ourServer.myRoutes["/potw/get"] = WEEK;
        ourServer.myRoutes["/potw/set"] = WEEK;
        Session(new UserProfile { myStringId = "1001", myIsAdmin = true });
        GameObject lMenu = new GameObject("Player_of_the_Week");
        // The menu starts inactive and is expected to be active once the weekly screen is spawned
        // alongside a MenuToRoot holding both menus.
        lMenu.SetActive(false);
        Engine.Spawn<MenuToRoot>("VisualObjects", m => m.myMenus.AddRange(new[] { new GameObject("Main"), lMenu }));
        PlayerOfTheWeekScreen lWeek = Week();
        Assert.True(lMenu.activeSelf);

        // The labels are read right after StartCoroutine, so the fetch is expected to have
        // finished by then. Numbers carry thousands separators, so 98765 reads 98,765.
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Assert.Equal(new[] { "98,765", "4,321", "Topspin", "3" }, new[] { myLabels["Winnings"].text, myLabels["Highscore"].text, myLabels["Name"].text, myLabels["Rank"].text });
        Assert.True(lWeek.myPlayerOfTheWeekRoot.activeSelf);
        // The time-left label is only checked after one Engine.Step. 90061 seconds split into 1
        // day, 1 hour, 1 minute and 1 second.
        Engine.Step();
        Assert.StartsWith("New week in 1d 1h 1m", myLabels["TimeLeft"].text);
        // The session user is an admin in this test, and the log is expected to hold a POST to
        // /potw/set.
        Assert.Contains("POST /potw/set", ourServer.myRequests);

        // With no routes the get fails: the failed root is shown and the loading root is hidden.
        ourServer.myRoutes.Clear();
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Assert.True(lWeek.myFailedRoot.activeSelf);
        Assert.False(lWeek.myLoadingRoot.activeSelf);
        // The retry button gets a BoxCollider and is clicked by sending OnClick to its object. The
        // test then expects the failed root hidden and the content root shown.
        PlayerOfTheWeekRetryButton lRetry = Engine.Spawn<PlayerOfTheWeekRetryButton>("Retry", r => { r.gameObject.AddComponent<BoxCollider>(); r.myPlayerOfTheWeekScr = lWeek; });
        lRetry.gameObject.SendMessage("OnClick");
        Assert.False(lWeek.myFailedRoot.activeSelf);
        Assert.True(lWeek.myPlayerOfTheWeekRoot.activeSelf);

        // Toggling the screen off and on, then fetching again with the routes still empty, is
        // expected to show the failed root once more.
        lWeek.gameObject.SetActive(false);
        lWeek.gameObject.SetActive(true);
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Assert.True(lWeek.myFailedRoot.activeSelf);
    }

    [Fact]
    public void AnEmptyWeekShowsDashes()
    {
        ourServer.myRoutes["/potw/get"] = "{\"myPlayers\":[],\"mySecondsToReset\":60}";
        Session(new UserProfile());
        Engine.Spawn<MenuToRoot>("VisualObjects");
        PlayerOfTheWeekScreen lWeek = Week();
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        // When the week has no player, every text label shows a dash and the picture gets Facebook
        // id 0.
        Assert.Equal(new[] { "-", "-", "-", "-" }, new[] { myLabels["Winnings"].text, myLabels["Highscore"].text, myLabels["Name"].text, myLabels["Rank"].text });
        Assert.Equal("0", lWeek.myPicture.myFacebookId);
    }

    [Fact]
    public void PlayerProfileShowsTheUserAndRefreshesTheWinnings()
    {
        Session lSession = Session(JsonUtility.FromJson<UserProfile>(PROFILE));
        PlayerProfile lProfile = Profile();
        // 35% won is 7 of 20 matches. 250 / 1,000 XP is myXP over myRequiredXP, with separators.
        Assert.Equal(new[] { "Player ID: 1001", "35% won", "7", "250 / 1,000 XP", "Matches won: 7", "Tournaments won: 2", "Win streak: 3 (best 5)", "Balls scored: 1,234", "Ballkid", "Total winnings: 1,234,567", "Pro", "Achievements unlocked: 15" },
            new[] { "ID", "Win", "Level", "XP", "Matches", "Tournaments", "Streak", "Balls", "Name", "Winnings", "Title", "Achievements" }.Select(n => myLabels[n].text));
        // 250 over 1000 gives the bar its 0.25 fill.
        Assert.Equal(0.25f, lProfile.myExperienceBar.fillAmount);
        Assert.Equal("Optikfiber_3.0", lProfile.myBall.material.name);
        Assert.Equal("5001", lProfile.myPicture.myFacebookId);

        // Changing the session user and sending LocalProfileDataChanged is expected to rewrite the
        // winnings label with the new total.
        lSession.myUser.myTotalWinnings = 2000000;
        MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.LocalProfileDataChanged));
        Assert.Equal("Total winnings: 2,000,000", myLabels["Winnings"].text);
    }

    [Fact]
    public void NoMatchesPlayedIsNoWinPercentage()
    {
        // With no matches played, the win rate is expected to read 0% rather than come from
        // dividing by zero. 1 of 4 XP still fills the bar to 0.25.
        Session(new UserProfile { myXP = 1, myRequiredXP = 4 });
        PlayerProfile lProfile = Profile();
        Assert.Equal("0% won", myLabels["Win"].text);
        Assert.Equal(0.25f, lProfile.myExperienceBar.fillAmount);
    }

    private PlayerProfilePopup Popup(AD_ProfilePopup aData)
    {
        // Builds the popup the same way as Profile. The popup reads its player from the
        // AD_ProfilePopup component passed in.
        return Engine.Spawn<PlayerProfilePopup>("Popup", p =>
        {
            p.myPopup = aData;
            p.myPicture = Engine.Spawn<IngamePicture>("Picture", i => i.gameObject.AddComponent<MeshRenderer>());
            p.myRankLabel = Label("Rank");
            p.myRankTitleLabel = Label("Title");
            p.myCoinBalanceLabel = Label("Coins");
            p.myWinStreakLabel = Label("Streak");
            p.myTournamentsWonLabel = Label("Tournaments");
            p.myTotalWinningsLabel = Label("Winnings");
            p.myNameLabel = Label("Name");
            p.myMatchesWonLabel = Label("Matches");
            p.myWinPercentageLabel = Label("Win");
            p.myBall = Engine.Spawn<MeshRenderer>("Ball");
        });
    }

    [Fact]
    public void ProfilePopupShowsThePlayerAndItsBall()
    {
        Player lPlayer = new Player { myNick = "Lobber", myFacebookId = "5003", myRank = 2, myCoins = 300, myWinStatPercent = 45.5f, myTotalBallsScored = 12, myCurrentBall = "1", mySkinNr = 1 };
        AD_ProfilePopup lData = Engine.Spawn<AD_ProfilePopup>("Data", a => a.myPlayer = lPlayer);
        PlayerProfilePopup lPopup = Popup(lData);
        // The win percentage keeps its decimal, so 45.5 shows as 45.5% won. Rank 2 is expected to
        // carry the title Legend.
        Assert.Equal(new[] { "Lobber", "2", "Legend", "300", "45.5% won" }, new[] { myLabels["Name"].text, myLabels["Rank"].text, myLabels["Title"].text, myLabels["Coins"].text, myLabels["Win"].text });
        Assert.Equal("5003", lPopup.myPicture.myFacebookId);
        Assert.Equal("Framtid_3.0", lPopup.myBall.material.name);
        Assert.Equal("ATEK_1", lPopup.myBall.material.mainTexture.name);

        // Re-enabling with a player that has Facebook id 0 and no balls scored is expected to keep
        // the earlier picture id and ball material.
        lPopup.gameObject.SetActive(false);
        lData.myPlayer = new Player { myFacebookId = "0", myTotalBallsScored = 0, myCurrentBall = "0", mySkinNr = 2 };
        lPopup.gameObject.SetActive(true);
        Assert.Equal("5003", lPopup.myPicture.myFacebookId);
        Assert.Equal("Framtid_3.0", lPopup.myBall.material.name);
    }

    [Fact]
    public void ProfilePopupFirstShownForAPlayerWithoutFacebookShowsItsBall()
    {
        // Shown first for a player with Facebook id 0, the popup still sets the ball, and skin 0
        // gives the texture ATEK_0.
        PlayerProfilePopup lPopup = Popup(Engine.Spawn<AD_ProfilePopup>("Data", a => a.myPlayer = new Player { myFacebookId = "0", myTotalBallsScored = 5, myCurrentBall = "1", mySkinNr = 0 }));
        Assert.Equal("ATEK_0", lPopup.myBall.material.mainTexture.name);
    }

    [Fact]
    public void PlayerResetFetchesTheProfileFromTheServer()
    {
        ourServer.myRoutes["/user/profile"] = PROFILE;
        Session lSession = Session(new UserProfile { myStringId = "1001" });
        GameObject lButton = new GameObject("Button"), lSpinner = new GameObject("Spinner");
        lSpinner.SetActive(false);
        PlayerResetRoot lReset = Engine.Spawn<PlayerResetRoot>("Reset", r => { r.myResetButton = lButton; r.myLoading = lSpinner; });
        Profile();

        // ClickButton is expected to hide the button and show the spinner. It should also GET the
        // profile by the user's string id and overwrite the session user and the profile labels
        // from the answer.
        lReset.ClickButton();
        Assert.False(lButton.activeSelf);
        Assert.True(lSpinner.activeSelf);
        Assert.Equal("Ballkid", lSession.myUser.myNickname);
        Assert.Contains("GET /user/profile?id=1001", ourServer.myRequests);
        Assert.Equal("Total winnings: 1,234,567", myLabels["Winnings"].text);

        // Disabling and enabling the reset root brings the button back and hides the spinner.
        lReset.gameObject.SetActive(false);
        lReset.gameObject.SetActive(true);
        Assert.True(lButton.activeSelf);
        Assert.False(lSpinner.activeSelf);
    }

    [Fact]
    public void AFailedProfileRequestKeepsTheUser()
    {
        UserProfile lUser = new UserProfile { myStringId = "404" };
        Session lSession = Session(lUser);
        // No route answers for id 404. Console captures standard output, which is expected to name
        // the error, while the session keeps the same user object.
        Assert.Contains("Request error: 404", Console(UserProfile.GetUserProfileFromWeb));
        Assert.Same(lUser, lSession.myUser);
    }
}
