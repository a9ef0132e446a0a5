public class BonusSpinPrizesServerData
{
	public static BonusSpinPrizesServerData Instance = new BonusSpinPrizesServerData();

	/// <summary>
	/// The white ball's picture on the game's server.
	/// </summary>
	public string WhiteBallPictureURL
	{
		get { return "http://" + NetworkManager.OutGameServerURL + "/images/white_ball.png"; }
	}
}
