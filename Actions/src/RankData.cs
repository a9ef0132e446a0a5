/*
 * Serializable records for leagues bounded by a minimum and maximum average, for ranks tied to a
 * level, and for level rewards whose type picks a ball by string, name, brand or enum.
 */
using System;
using SerializableData;

[Serializable]
public class League
{
	public string myName;
	/// <summary>
	/// Both bounds stay 0 until they are set.
	/// </summary>
	public int myMinAverage = 0;
	public int myMaxAverage = 0;
}

[Serializable]
public class RankData
{
	public int myLevel;
	public string myRankID;
}

[Serializable]
public class BonusReward
{
	public int myLevel;
	
	public BonusRewardType myRewardType;
	
	public string myBallString;
	public string myBallName;
	
	public BallBrands myBallBrand;
	
	public Balls myBall;
}
