/*
 * Data record for a challenge against an opponent: their social id, a score, scores by key, the
 * bet amount and the court.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentChallengeData
{
	public string myFBID;
	public int myScore;
	public Dictionary<string,object> myScores;
	public int myBetAmount;
	public string myCourt;
	
	public OpponentChallengeData ()
	{
	}
}
