/*
 * Drives the player-of-the-week screen and its retry button. While enabled, the screen listens for
 * request success or failure. Success fills the labels from the first entry of
 * ASyncPlayerOfTheWeek.ourPlayers, and failure swaps the loading root for the failed root. The
 * retry button reverses that swap and rebuilds the display. Update recomputes the reset countdown
 * every frame, and admin users also start a coroutine on Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using P31RestKit.Json;

#pragma warning disable 1591

public class PlayerOfTheWeekRetryButton : MonoBehaviour
{
	public PlayerOfTheWeekScreen myPlayerOfTheWeekScr;
	private bool myIsActive = false;

	/// <summary>
	/// LoadPOTW renders from the player list already held in ASyncPlayerOfTheWeek and hides the
	/// loading root again within the same call.
	/// </summary>
	private void OnClick()
	{
        myPlayerOfTheWeekScr.myLoadingRoot.SetActive(true);
        myPlayerOfTheWeekScr.myFailedRoot.SetActive(false);
        myPlayerOfTheWeekScr.LoadPOTW();
    }

	private void OnEnable()
	{
		// The collider is enabled only on this instance's first enable; later enables leave it as
		// it is.
		if(myIsActive == false)
		{
			GetComponent<Collider>().enabled = true;
			myIsActive = true;
		}
	}
}

public class PlayerOfTheWeekScreen : MonoBehaviour
{
	public UILabel myWeeklyWinningsLabel;
	public UILabel myWeeklyHighscoreLabel;
	public UILabel myNameLabel;
	public UILabel myRankLabel;
	public UILabel myRankTitleLabel;
	public IngamePicture myPicture;
	public UILabel myTimeLeftLabel;

	public GameObject myLoadingRoot;
	public GameObject myPlayerOfTheWeekRoot;
	public GameObject myFailedRoot;
    public GameObject myShareButton;

	public MeshRenderer myBall;

	private TimeSpan myRemainingSpan;
	private double myTimeLeft;
	private bool myIsActive = false;
	public bool myIsPlayerOfTheWeek = false;
	public bool myFriendIsPlayerOfTheWeek = false;

	private void Start()
	{
        // Runs only for admin users, once per screen instance.
        if (Session.ourInstance.myUser.myIsAdmin)
            StartCoroutine(ASyncPlayerOfTheWeek.SetPlayerOfTheWeek());
	}

	private void Update()
	{
		// Recomputed each frame from UTC so the countdown label stays current.
		myRemainingSpan = ASyncPlayerOfTheWeek.ourNextResetSpan - DateTime.UtcNow;

		myTimeLeft = myRemainingSpan.TotalSeconds;
		SecondsToDays((float)myTimeLeft);
	}

	/// <summary>
	/// Takes each part from myRemainingSpan as set in Update. For example, 1 day, 2 hours, 3
	/// minutes and 4 seconds left gives d=1, h=2, m=3, s=4.
	/// </summary>
	private void SecondsToDays(float someSeconds)
	{
		Dictionary<string, object> lTimeLabels = new Dictionary<string, object>()
            {
                {"d", myRemainingSpan.Days},
                {"h", myRemainingSpan.Hours},
                {"m", myRemainingSpan.Minutes},
                {"s", myRemainingSpan.Seconds}
            };

		myTimeLeftLabel.text = Localizer.GetText("Player_Of_The_Week_Reset", lTimeLabels);
	}

	/// <summary>
	/// Repeats the removals from OnDisable.
	/// </summary>
	private void OnDestroy()
	{
		MessageCenter.ourInstance.RemoveListener(EMessageType.PlayerOfTheWeekRequestSuccess, ReceiveMessage);
		MessageCenter.ourInstance.RemoveListener(EMessageType.PlayerOfTheWeekRequestFailed, ReceiveMessage);
	}

	private void OnDisable()
	{
		MessageCenter.ourInstance.RemoveListener(EMessageType.PlayerOfTheWeekRequestSuccess, ReceiveMessage);
		MessageCenter.ourInstance.RemoveListener(EMessageType.PlayerOfTheWeekRequestFailed, ReceiveMessage);
	}

	private void OnEnable()
	{
		// The listeners are added on every enable, as OnDisable removes them every time. Menu
		// navigation runs only on the first enable.
		MessageCenter.ourInstance.AddListener(EMessageType.PlayerOfTheWeekRequestSuccess, ReceiveMessage);
		MessageCenter.ourInstance.AddListener(EMessageType.PlayerOfTheWeekRequestFailed, ReceiveMessage);
		if(myIsActive == false)
		{
            // Requires an object named "VisualObjects" carrying a MenuToRoot component to be in
            // the scene.
            MenuToRoot lMenuRoot = GameObject.Find("VisualObjects").GetComponent<MenuToRoot>();
            lMenuRoot.GoToMenu("Player_of_the_Week");

			myTimeLeft = (ASyncPlayerOfTheWeek.ourNextResetSpan - DateTime.UtcNow).TotalSeconds;
			myIsActive = true;
		}
	}

	public void LoadPOTW()
	{
		Player lPlayer;

		// Only the first player in the list is shown; an empty list shows dashes and a picture id
		// of "0".
		if(ASyncPlayerOfTheWeek.ourPlayers.Count > 0)
		{
			lPlayer = ASyncPlayerOfTheWeek.ourPlayers[0];

			myWeeklyWinningsLabel.text =  P31Util.AddThousandsSeparator(lPlayer.myWeekWinnings);
			myWeeklyHighscoreLabel.text = P31Util.AddThousandsSeparator(lPlayer.myWeekHighscore);
			myNameLabel.text = lPlayer.myNick;
			myRankLabel.text = lPlayer.myRank.ToString();
			myPicture.myFacebookId = lPlayer.myFacebookId;
		}
		else
		{
			myWeeklyWinningsLabel.text = "-";
			myWeeklyHighscoreLabel.text = "-";
			myNameLabel.text = "-";
			myRankLabel.text = "-";
			myPicture.myFacebookId = "0";
		}

		// Init runs in both branches, after the picture id has been assigned.
		myPicture.Init();

		myLoadingRoot.SetActive(false);
		myPlayerOfTheWeekRoot.SetActive(true);
	}

	private void ReceiveMessage(EventMessage aMsg)
	{
		switch(aMsg.myEvent)
		{
			case EMessageType.PlayerOfTheWeekRequestSuccess:
				LoadPOTW();
				break;

			// The failed root stays up until the retry button hides it.
			case EMessageType.PlayerOfTheWeekRequestFailed:
				myLoadingRoot.SetActive(false);
				myFailedRoot.SetActive(true);
				break;
		}
	}
}
