/*
 * A player's public stats as JsonUtility fills them from server answers; fields absent from the
 * JSON keep their defaults, so myFacebookId stays "0".
 */
using System;

/// <summary>
/// Another player, as the server lists them.
/// </summary>
[Serializable]
public class Player
{
	public string myNick;
	public string myFacebookId = "0";
	public int myRank;
	public int myCoins;
	public long myWeekWinnings;
	public long myWeekHighscore;
	public long myTotalWinnings;
	public int myMatchesWon;
	public float myWinStatPercent;
	public int myTournamentsWon;
	public int myCurrentWinningStreak;
	public long myTotalBallsScored;
	public string myCurrentBall;
	public int mySkinNr;
}
