/*
 * Fills a profile popup from the player held by myPopup each time it is enabled: picture id, rank
 * and title, coins, streaks, winnings and win percentage. When the player has scored balls, it
 * also loads that player's ball material and skin texture.
 */
using UnityEngine;
using P31RestKit;

public class PlayerProfilePopup : MonoBehaviour 
{
	public AD_ProfilePopup myPopup;
	
	public IngamePicture myPicture;
	
	public UILabel myRankLabel;
	public UILabel myRankTitleLabel;
	public UILabel myCoinBalanceLabel;
	
	public UILabel myWinStreakLabel;
	public UILabel myTournamentsWonLabel;
	public UILabel myTotalWinningsLabel;
	
	public UILabel myNameLabel;
	public UILabel myMatchesWonLabel;
	public UILabel myWinPercentageLabel;
	
	public MeshRenderer myBall;
	
	private void OnEnable()
	{
		// A non-empty myFacebookID takes precedence, then the player's own id unless it is "0";
		// otherwise the picture keeps whatever id it had.
		if(myPopup.myFacebookID != "")
		{
			myPicture.myFacebookId = myPopup.myFacebookID;
		}
		else if(myPopup.myPlayer.myFacebookId != "0")
		{
			myPicture.myFacebookId = myPopup.myPlayer.myFacebookId;
		}
		
		myRankLabel.text = myPopup.myPlayer.myRank.ToString();
		RankData lRankInfo = ASyncShopManager.ourProgression.getRankForIndex(myPopup.myPlayer.myRank,true);
		if(lRankInfo == null)
			lRankInfo = ASyncShopManager.ourProgression.myRanks[0];
		
		myRankTitleLabel.text = Localizer.GetText(lRankInfo.myRankID);
		myCoinBalanceLabel.text = myPopup.myPlayer.myCoins.ToString();
		
		myWinStreakLabel.text = myPopup.myPlayer.myCurrentWinningStreak.ToString();
		myTournamentsWonLabel.text = myPopup.myPlayer.myTournamentsWon.ToString();
		myTotalWinningsLabel.text = myPopup.myPlayer.myTotalWinnings.ToString();
		myNameLabel.text = myPopup.myPlayer.myNick;
		myMatchesWonLabel.text = myPopup.myPlayer.myMatchesWon.ToString();
		myWinPercentageLabel.text = Localizer.GetTextFormat("PAI_WIN_PERCENTAGE", myPopup.myPlayer.myWinStatPercent.ToString());
		
		myPicture.Init();
		// Players with no balls scored return here, so the ball renderer is not changed.
		if(myPopup.myPlayer.myTotalBallsScored == 0) 
			return;

		// myCurrentBall is parsed as an index into ourItems, and int.Parse throws on non-numeric
		// text. Mesh names the material, and Skin[mySkinNr] names the texture.
		myBall.material = Resources.Load<Material>("Materials/" + ASyncShopManager.ourItems[int.Parse(myPopup.myPlayer.myCurrentBall)].Mesh);
		myBall.material.mainTexture = Resources.Load<Texture2D>("Textures/" + ASyncShopManager.ourItems[int.Parse(myPopup.myPlayer.myCurrentBall)].Skin[myPopup.myPlayer.mySkinNr]);
	}
}
