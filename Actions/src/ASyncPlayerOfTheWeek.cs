using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The week's players and the next weekly reset, as the server answers them.
/// </summary>
public static class ASyncPlayerOfTheWeek
{
	public static List<Player> ourPlayers = new List<Player>();
	public static DateTime ourNextResetSpan = DateTime.UtcNow;

	[Serializable]
	public class WeekAnswer
	{
		public List<Player> myPlayers;
		public double mySecondsToReset;
	}

	public static IEnumerator GetPlayerOfTheWeek()
	{
		return Request("/potw/get", null);
	}

	/// <summary>
	/// The admin's request: the server sets the player of the week.
	/// </summary>
	public static IEnumerator SetPlayerOfTheWeek()
	{
		return Request("/potw/set", Encoding.UTF8.GetBytes(Session.ourInstance.myUser.myStringId));
	}

	private static IEnumerator Request(string aPath, byte[] someData)
	{
		WWW lRequest = new WWW("http://" + NetworkManager.OutGameServerURL + aPath, someData);
		yield return lRequest;

		if (lRequest.error != null)
		{
			GlobalDelegates.ourPrintDelegate("Request error: " + lRequest.error);
			MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.PlayerOfTheWeekRequestFailed));
			yield break;
		}
		WeekAnswer lAnswer = JsonUtility.FromJson<WeekAnswer>(lRequest.text);
		ourPlayers = lAnswer.myPlayers;
		ourNextResetSpan = DateTime.UtcNow.AddSeconds(lAnswer.mySecondsToReset);
		MessageCenter.ourInstance.SendMessage(new EventMessage(EMessageType.PlayerOfTheWeekRequestSuccess));
	}
}
