/*
 * The local user's profile, with fields named as the server's JSON names them. The fetch runs as a
 * coroutine on the Session component, which must exist with myUser.myStringId set before the call;
 * a failed request only logs and sends no message.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class UserProfile
{
	public string myStringId;
	public string myNickname;
	public string myFacebookId;
	public bool myIsAdmin;
	public int myLevel;
	public int myXP;
	public int myRequiredXP;
	public int myRank;
	public int myMatchesPlayed;
	public int myMatchesWon;
	public int myTournamentsWon;
	public int myCurrentWinningStreak;
	public int myBiggestWinningStreak;
	public long myTotalBallsScored;
	public long myTotalWinnings;
	public string myCurrentBall;
	public int mySkinNr;

	/// <summary>
	/// Replaces the session's user by the server's copy, then sends LocalProfileDataChanged.
	/// </summary>
	public static void GetUserProfileFromWeb()
	{
		Session.ourInstance.StartCoroutine(RequestUserProfile());
	}

	private static IEnumerator RequestUserProfile()
	{
		WWW lRequest = new WWW("http://" + NetworkManager.OutGameServerURL + "/user/profile?id=" + Session.ourInstance.myUser.myStringId);
		// Yielding the WWW resumes the coroutine once the download has finished or failed.
		yield return lRequest;

		if (lRequest.error != null)
		{
			GlobalDelegates.ourPrintDelegate("Request error: " + lRequest.error);
			yield break;
		}
		// FromJson builds a new object, so code holding the old UserProfile keeps its old values.
		Session.ourInstance.myUser = JsonUtility.FromJson<UserProfile>(lRequest.text);
		MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.LocalProfileDataChanged));
	}
}
