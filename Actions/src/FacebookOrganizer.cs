/*
 * Holds the social state for the scene: friend and user-data collections, picture downloads, and a
 * two-step share. PreShareToFacebook stores the share text in myPreShare, sets
 * myShowShareAfterFBLogin and asks for a login. PostShareToFacebook then reads myPreShare and
 * passes its fields to ShareToFacebook. ShareToFacebook posts a feed entry and clears myPreShare.
 * Each PostShareToFacebook call therefore needs its own earlier PreShareToFacebook call.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class FacebookOrganizer : MonoBehaviour
{
	/// <summary>
	/// Overwritten by every instance's Awake, so the last one awakened is the one kept.
	/// </summary>
	private static FacebookOrganizer myInstance = null;
	
	// use these only for editor purposes!
	public string myEditorAccessToken;
	
	private Dictionary<long, User> myFriends;
	private Dictionary<long, User> myInstalledFriends;
	private List<User> myInstalledFriendsList;
	private List<User> myFriendsList;
	public FacebookPictureManager myPictureManager;
	public Dictionary<string, Dictionary<string, object>> myLoadedUserData;
	private FB_Share_Data myPreShare = null;
	public bool myShowShareAfterFBLogin = false;
	
	public void CancelShowShareAfterFBLogin()
	{
		myShowShareAfterFBLogin = false;
	}
	
	private void Awake()
	{
		myInstance = this;
	}
	
	private void OnEnable()
	{
		// Recreated on every enable, so any user data loaded before a disable is dropped.
		myLoadedUserData = new Dictionary<string, Dictionary<string, object>>();
	}
	
	public void LoadUserData(Dictionary<string, object> someUserData)
	{
		
	}
	
	public void LoadUserData(List<Dictionary<string, object>> aUserDataList)
	{
		
	}
	
	/// <summary>
	/// Lets plain classes such as FacebookPicture run a coroutine on this component; the delegate
	/// is invoked here to produce the enumerator that Unity runs.
	/// </summary>
	public void StartCoR(CoR aCoroutine)
	{
		StartCoroutine(aCoroutine());
	}
	
	// local functionality
	private void SetupTempFriends()
	{
		
	}
	
	private void AddTempUser(string aName, long aUserID)
	{
		
	}
	
	public void SetUser(object anObject)
	{
		
	}
	
	public void AddFakeFriend(object anObject)
	{
		
	}
	
	public void SetFriends(object anObject)
	{
		
	}
	
	public void TempAddFriendsToDatabase()
	{
		
	}
	
	public void TempDeleteFriendsFromDatabase()
	{
		
	}
	
	public void TryLoadPicture(string anURL, FacebookPictureCallback aCallback)
	{
		
	}
	
	/// <summary>
	/// Each call makes a new FacebookPicture whose callback fires when the download ends; this
	/// method keeps no reference to it.
	/// </summary>
	public void TryLoadPicture(long anID, FacebookPictureCallback aCallback)
	{
		FacebookPicture lPicture = new FacebookPicture();
		lPicture.myCallback = aCallback;
		lPicture.LoadPicture(anID);
	}
	
	public void Logout(bool abool = false)
	{
		
	}
	
	public void CheckForPotw()
	{
		
	}
	
	private void PotwPopupCheck(string aPotwid)
	{
	}
	
	public void PreShareToFacebook(string aDescription, string aCaption, string aName)
	{
		myPreShare = new FB_Share_Data();
		
		myPreShare.myDescription = aDescription;
		myPreShare.myCaption = aCaption;
		myPreShare.myName = aName;

		// Marks a share as pending until the login completes; CancelShowShareAfterFBLogin resets
		// it.
		myShowShareAfterFBLogin = true;
		
		MyLoginHandler.instance.FBLogin();
	}
	
	public void PostShareToFacebook()
	{
        // The log line, written only when NetworkManager.EnableLogging is set, also reads the
        // LEVEL_ACHIEVED player preference.
        if (NetworkManager.EnableLogging)
		     Debug.Log("PostShareToFacebook: " + String.Format("shareWithDialog() {0} - Caption: {1}  Name: {2}  Description {3}", PlayerPrefs.GetString("LEVEL_ACHIEVED"), myPreShare.myCaption, myPreShare.myName, myPreShare.myDescription));
		
		ShareToFacebook(myPreShare.myDescription, myPreShare.myCaption, myPreShare.myName);
	}
	
	public void ShareToFacebook(string aDescription, string aCaption)
	{
	}
	
	public void ShareToFacebook(string aDescription, string aCaption, string aName)
	{
		string pictureURL = BonusSpinPrizesServerData.Instance.WhiteBallPictureURL;
		
			FB.Feed(
				link: "http://" + NetworkManager.OutGameServerURL,
				linkName: aName,
				linkCaption: aCaption,
				linkDescription: aDescription,
				picture: pictureURL,
				mediaSource: P31FacebookMediaSource.IMAGE,
				actionName: "POST"
			);

		// Clearing here means a second PostShareToFacebook has no stored text until
		// PreShareToFacebook runs again.
		myPreShare = null;
	}
}
