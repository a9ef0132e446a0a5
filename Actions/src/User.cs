/*
 * A player identified either by a social id or, after IsGameCenter, by the Game Center identity.
 * Setting UserName also stores a server copy with every character outside A–Z, a–z and 0–9
 * removed.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class User
{
	public long myUserID;
	public bool myIsFacebookID = true;
	private string myUserName;
	private string myUserNameServer;
	
	public string myUserIDString;
	
	public string myURL;
	public bool myUserDefaultPicture = true;
	public bool myFBGameInstalled = false;
	
	public bool myIsGameCenter = false;
	public string UserName
	{
		get
		{
			// For Game Center users the live alias is always returned, and the stored name is
			// ignored.
			if(myIsGameCenter)
			{
				return GameCenterBinding.playerAlias();
			}
			else
			{
				return myUserName;
			}
		}
		set
		{
			myUserName = value;
			
			// For example, "Ann-Marie 2" becomes "AnnMarie2". A null value makes Regex.Replace
			// throw.
			myUserNameServer = Regex.Replace(myUserName, "[^A-Za-z0-9]", "");
		}
	}
	
	public void IsGameCenter()
	{
		myIsGameCenter = true;
		// The numeric id is set to -1, and the identity moves to myUserIDString.
		myUserID = -1;
		myUserIDString = GameCenterBinding.playerIdentifier();
		myURL = GameCenterBinding.smallPlayerPhotoDefaultPath();
	}
	
	public void Save()
	{
		
	}
	
	public void Load()
	{
		
	}
	
	public void FirstStartFBReset()
	{
		
	}
	
	public void CheatReset()
	{
		
	}
	
	public void Reset(bool abool = false)
	{
		
	}
}
