/*
 * Checks the social features: sharing to Facebook around a login, Game Center and Facebook
 * pictures, and how a User stores its name. FB keeps its posted feeds and login outcome in static
 * fields. So the constructor resets them after the base Scene setup, then spawns the
 * FacebookOrganizer and the login handler that the share tests drive.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SocialTests : Scene
{
    private readonly FacebookOrganizer myOrganizer;

    public SocialTests()
    {
        // These FB fields are static and outlive each test. The feed list is emptied and logins
        // are set to succeed before any test body runs.
        FB.ourFeeds.Clear();
        FB.ourLoginSucceeds = true;
        myOrganizer = Engine.Spawn<FacebookOrganizer>("FacebookOrganizer");
        Engine.Spawn<MyLoginHandler>("LoginHandler");
    }

    [Fact]
    public void AShareMadeBeforeTheLoginIsPostedAfterIt()
    {
        // The share is expected to post one feed at once, with the link and picture built from the
        // server address. It should leave no share waiting for a login.
        myOrganizer.PreShareToFacebook("I reached level 7!", "Level up", "Ballkid");
        var lPost = Assert.Single(FB.ourFeeds);
        Assert.Equal("I reached level 7!", lPost["linkDescription"]);
        Assert.Equal("Level up", lPost["linkCaption"]);
        Assert.Equal("Ballkid", lPost["linkName"]);
        Assert.Equal("http://" + ourServer.myAddress, lPost["link"]);
        Assert.Equal("http://" + ourServer.myAddress + "/images/white_ball.png", lPost["picture"]);
        Assert.False(myOrganizer.myShowShareAfterFBLogin);

        // A later login must not post the share a second time.
        MyLoginHandler.instance.FBLogin();
        Assert.Single(FB.ourFeeds);
    }

    [Fact]
    public void AFailedLoginCancelsTheWaitingShare()
    {
        // A failed login during the share clears the waiting flag, so a later successful login
        // posts nothing.
        FB.ourLoginSucceeds = false;
        myOrganizer.PreShareToFacebook("d", "c", "n");
        Assert.False(myOrganizer.myShowShareAfterFBLogin);
        FB.ourLoginSucceeds = true;
        MyLoginHandler.instance.FBLogin();
        Assert.Empty(FB.ourFeeds);
    }

    [Fact]
    public void AGameCenterPhotoBecomesThePicture()
    {
        FacebookPicture lPicture = new FacebookPicture();
        Texture2D lPhoto = new Texture2D();
        lPicture.SetGameCenterPicture(lPhoto, "/photos/1.png");
        Material lFirst = lPicture.myPicture;
        Assert.Same(lPhoto, lFirst.mainTexture);
        // A second Game Center photo replaces the material. The == null check on the first one
        // relies on Unity's overload to see that it was destroyed, and the new URL is stored.
        lPicture.SetGameCenterPicture(new Texture2D(), "/photos/2.png");
        Assert.True(lFirst == null);
        Assert.Equal("/photos/2.png", lPicture.myURL);

        // Loading by id is expected to queue that id on GameCenterManager.
        lPicture.LoadGameCenterPicture("G:77", "/photos/77.png");
        Assert.Contains("G:77", GameCenterManager.instance.myPhotoRequests);
    }

    [Fact]
    public void AWeeksPlayerGetsThePictureOfItsId()
    {
        ourServer.myRoutes["/11/picture"] = "a picture";
        ourServer.myRoutes["/potw/get"] = "{\"myPlayers\":[{\"myNick\":\"Alpha\",\"myFacebookId\":\"11\"}]}";
        Engine.Spawn<MenuToRoot>("VisualObjects");
        PlayerOfTheWeekScreen lWeek = Engine.Spawn<PlayerOfTheWeekScreen>("Week", s =>
        {
            // One label serves all four fields and one object serves as both loading and content
            // root, since only the picture is checked here.
            s.myWeeklyWinningsLabel = s.myWeeklyHighscoreLabel = s.myNameLabel = s.myRankLabel = Engine.Spawn<UILabel>("Label");
            s.myPicture = Engine.Spawn<IngamePicture>("Picture", p => p.gameObject.AddComponent<MeshRenderer>());
            s.myLoadingRoot = s.myPlayerOfTheWeekRoot = new GameObject("Root");
        });
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Renderer lRenderer = lWeek.myPicture.GetComponent<Renderer>();
        // The player's Facebook id fills the picture URL template set in Scene, so id 11 requests
        // /11/picture. The picture is shown with the unlit image shader.
        Assert.Contains("GET /11/picture", ourServer.myRequests);
        Assert.Equal("BraleRio/Image Unlit", lRenderer.material.shader.name);
        Assert.NotNull(lRenderer.material.mainTexture);

        // A second week with another id requests that player's picture. The renderer's material is
        // then expected to compare equal to null.
        ourServer.myRoutes["/potw/get"] = "{\"myPlayers\":[{\"myNick\":\"Lee\",\"myFacebookId\":\"77\"}]}";
        lWeek.StartCoroutine(ASyncPlayerOfTheWeek.GetPlayerOfTheWeek());
        Assert.Contains("GET /77/picture", ourServer.myRequests);
        Assert.True(lRenderer.material == null);
    }

    [Fact]
    public void AUserKeepsItsNameAndAServerCopy()
    {
        User lUser = new User { UserName = "Anna-Lena O'Brien 2" };
        Assert.Equal("Anna-Lena O'Brien 2", lUser.UserName);
        // The setter keeps the name as given and stores a copy with only letters and digits in the
        // private myUserNameServer, dropping the spaces, hyphen and apostrophe.
        Assert.Equal("AnnaLenaOBrien2", typeof(User).GetField("myUserNameServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lUser));

        // IsGameCenter is expected to set the numeric id to -1 and copy the identifier, photo path
        // and alias from GameCenterBinding.
        lUser.IsGameCenter();
        Assert.Equal(new object[] { -1L, GameCenterBinding.playerIdentifier(), GameCenterBinding.smallPlayerPhotoDefaultPath(), GameCenterBinding.playerAlias() },
            new object[] { lUser.myUserID, lUser.myUserIDString, lUser.myURL, lUser.UserName });
    }
}
