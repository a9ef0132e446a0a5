using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One achievement slot. SetupAchievement replaces myTexture when a texture loads, and the slot
/// counts as unlocked when the renderer's texture equals myTexture.
/// </summary>
[Serializable]
public class AchiStruct
{
	public MeshRenderer myRenderer;
	public Texture myTexture;
}

/// <summary>
/// Fills the local player's profile in Awake from Session.ourInstance.myUser: stats, win
/// percentage, XP bar, rank title, ball material and achievements. While enabled it listens on
/// MessageCenter and refreshes total winnings when local profile data changes.
/// </summary>
public class PlayerProfile : MonoBehaviour
{

	public IngamePicture myPicture;
	
	public UILabel myLevelLabel;
	public UILabel myNameLabel;
	public UILabel myMatchesWonLabel;
	public UILabel myWinPercentageLabel;
	public UILabel myTournamentsWonLabel;
	public UILabel myWinStreakLabel;
	public UILabel myBallsScoredLabel;
	public UILabel myTotalWinningsLabel;
	public UILabel myRankTitleLabel;
	public UILabel myIDLabel;
	public UILabel myAchievementsUnlockedLabel;
    public UILabel myTimePlayedLabel;
	public UILabel myExperienceLabel;

	public UISprite myExperienceBar;

	public MeshRenderer myBall;

	public List<AchiStruct> myAchievements;
	private int myAchievementsUnlockedCount;

    void Awake() {
        UserProfile aUser = Session.ourInstance.myUser;
        myIDLabel.text = Localizer.GetTextFormat("Label_Player_ID", aUser.myStringId);

        // Zero matches played keeps the percentage at 0 and avoids dividing by zero. For example,
        // 7 won of 9 gives 77.777…, which is rounded to 77.78.
        double lPercentage = 0f;
        if (aUser.myMatchesPlayed > 0)
        {
            lPercentage = ((double)aUser.myMatchesWon / (double)aUser.myMatchesPlayed) * 100;
        }
        myWinPercentageLabel.text = Localizer.GetTextFormat("PAI_WIN_PERCENTAGE", Math.Round(lPercentage, 2));

        myLevelLabel.text = aUser.myLevel.ToString();
        myExperienceLabel.text = Localizer.GetTextFormat("Label_XP_Count", P31Util.AddThousandsSeparator(aUser.myXP), P31Util.AddThousandsSeparator(aUser.myRequiredXP));
        // Double division, so 250 of 1000 XP fills 0.25; a myRequiredXP of 0 yields Infinity or
        // NaN rather than an exception.
        myExperienceBar.fillAmount = (float)((double)aUser.myXP / (double)aUser.myRequiredXP);

        myMatchesWonLabel.text = Localizer.GetTextFormat("Label_Matches_Won", P31Util.AddThousandsSeparator(aUser.myMatchesWon));
        myTournamentsWonLabel.text = Localizer.GetTextFormat("Label_Tournaments_Won", aUser.myTournamentsWon);
        myWinStreakLabel.text = Localizer.GetTextFormat("Label_Win_Streak", P31Util.AddThousandsSeparator(aUser.myCurrentWinningStreak), P31Util.AddThousandsSeparator(aUser.myBiggestWinningStreak));
        myBallsScoredLabel.text = Localizer.GetTextFormat("Label_Balls_Scored", P31Util.AddThousandsSeparator((int)aUser.myTotalBallsScored));
        myNameLabel.text = aUser.myNickname;

        myPicture.myFacebookId = aUser.myFacebookId;

        myTotalWinningsLabel.text = Localizer.GetTextFormat("PAI_TOTAL_WINNINGS", P31Util.AddThousandsSeparator((int)aUser.myTotalWinnings));

        // An unknown rank falls back to the first entry of myRanks.
        RankData lRankInfo = ASyncShopManager.ourProgression.getRankForIndex(aUser.myRank, true);
        if (lRankInfo == null)
            lRankInfo = ASyncShopManager.ourProgression.myRanks[0];

        myRankTitleLabel.text = Localizer.GetText(lRankInfo.myRankID);

        // Only PYRO and ATEK with skin numbers 0–2 change the material; any other combination
        // keeps the renderer's existing material.
        if (aUser.myCurrentBall == "PYRO")
        {
            switch (aUser.mySkinNr)
            {
                case 0:
                    myBall.material = Resources.Load<Material>("Materials/PYRO/Pyro_3.1");
                    break;

                case 1:
                    myBall.material = Resources.Load<Material>("Materials/PYRO/Monster_3.0");
                    break;

                case 2:
                    myBall.material = Resources.Load<Material>("Materials/PYRO/Fatlava_3.0");
                    break;
            }
        }
        else if (aUser.myCurrentBall == "ATEK")
        {
            switch (aUser.mySkinNr)
            {
                case 0:
                    myBall.material = Resources.Load<Material>("Materials/ATEK/Framtid_3.0");
                    break;

                case 1:
                    myBall.material = Resources.Load<Material>("Materials/ATEK/Hoghastighet_3.0");
                    break;

                case 2:
                    myBall.material = Resources.Load<Material>("Materials/ATEK/Optikfiber_3.0");
                    break;
            }
        }

        SetupAchievements();
    }

	/// <summary>
	/// Indices 0–14 are each set up exactly once, so myAchievements needs at least 15 entries.
	/// First, up to three indices are picked at random and removed from the list; then the rest are
	/// processed in order. Each slot is given "Achievement_0" or "Achievement_1".
	/// </summary>
	private void SetupAchievements()
	{
		List<int> lFiles = new List<int>(new[]{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14});
		// The integer Range excludes its upper bound, so this yields 0 to 3.
		int lSharedFilesCount = UnityEngine.Random.Range(0,4);
		int lCurrentFileIndex = 0,lCurrentAchievementIndex = 0;
		for(int i = 0;i < lSharedFilesCount;i++)
		{
			lCurrentFileIndex = UnityEngine.Random.Range(0,lFiles.Count);
			lCurrentAchievementIndex = lFiles[lCurrentFileIndex];
			// Removing the picked index keeps the second loop from processing it again.
			lFiles.RemoveAt(lCurrentFileIndex);
			
			SetupAchievement(lCurrentAchievementIndex,"Achievement_" + UnityEngine.Random.Range(0,2));
			if(myAchievements[lCurrentAchievementIndex].myRenderer.material.mainTexture == myAchievements[lCurrentAchievementIndex].myTexture)
			{
				myAchievementsUnlockedCount++;
			}
		}
		
		for(int i = 0;i < lFiles.Count;i++)
		{
			SetupAchievement(lFiles[i],"Achievement_" + UnityEngine.Random.Range(0,2));
			if(myAchievements[lFiles[i]].myRenderer.material.mainTexture == myAchievements[lFiles[i]].myTexture)
			{
				myAchievementsUnlockedCount++;
			}
		}
		
		// The count accumulates in a field; Awake runs once per instance, so the pass is not
		// repeated.
		myAchievementsUnlockedLabel.text = Localizer.GetTextFormat("Label_Achievements_Unlocked",myAchievementsUnlockedCount);
	}
	
	private void SetupAchievement(int anIndex,string anImage)
	{
		// When the resource is missing, the slot keeps its existing textures, and the unlock check
		// compares those instead.
		Texture lTexture = (Texture)Resources.Load(anImage);
		if(lTexture != null)
		{
			myAchievements[anIndex].myTexture = lTexture;
			myAchievements[anIndex].myRenderer.material.mainTexture = myAchievements[anIndex].myTexture;
		}
	}
	
	void Localize()  
	{
		myNameLabel.Localize();
	}

	private void OnDisable()
	{
		MessageCenter.ourInstance.RemoveListener(EMessageType.UpdateXPEarned, ReceiveMessage);
		MessageCenter.ourInstance.RemoveListener(EMessageType.UpdateWinningsEarned, ReceiveMessage);
		MessageCenter.ourInstance.RemoveListener(EMessageType.LocalProfileDataChanged, ReceiveMessage);
	}
	
	/// <summary>
	/// Paired with the removals in OnDisable, so messages arrive only while the profile is enabled.
	/// </summary>
	private void OnEnable()
	{
		MessageCenter.ourInstance.AddListener(EMessageType.UpdateXPEarned, ReceiveMessage);
		MessageCenter.ourInstance.AddListener(EMessageType.UpdateWinningsEarned, ReceiveMessage);
		MessageCenter.ourInstance.AddListener(EMessageType.LocalProfileDataChanged, ReceiveMessage);
	}
	
	/// <summary>
	/// Breaks seconds into day, hour, minute and second components. For example, 90061 seconds
	/// gives d=1, h=1, m=1, s=1.
	/// </summary>
	private void SecondsToDays(float someSeconds)
	{
		TimeSpan lSpan = TimeSpan.FromSeconds(someSeconds);
		
		Dictionary<string,object> lTimeLabels = new Dictionary<string, object>()
		{
			{"d",lSpan.Days},
			{"h",lSpan.Hours},
			{"m",lSpan.Minutes},
			{"s",lSpan.Seconds}
		};
		
		myTimePlayedLabel.text = Localizer.GetText("Time_Played",lTimeLabels);
	}
	
	/// <summary>
	/// Only LocalProfileDataChanged updates the display; the XP and winnings events are received
	/// but change nothing.
	/// </summary>
	private void ReceiveMessage(EventMessage aMessage)
	{
		switch(aMessage.myEvent)
		{
			case EMessageType.UpdateXPEarned:
				break;
			case EMessageType.UpdateWinningsEarned:
				break;
			
			case EMessageType.LocalProfileDataChanged:
		        // Reads the latest winnings from the session rather than from the message.
		        myTotalWinningsLabel.text = Localizer.GetTextFormat("PAI_TOTAL_WINNINGS", P31Util.AddThousandsSeparator(Session.ourInstance.myUser.myTotalWinnings));
				break;
		}
	}
}
