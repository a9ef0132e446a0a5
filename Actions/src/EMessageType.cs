/// <summary>
/// Names the events MessageCenter routes; each value gets its own listener list once a listener
/// registers for it.
/// </summary>
public enum EMessageType
{
	ChangeToEnglish_Successful,
	ChangeToEnglish_Failed,
	AddLanguageTutorial_Successful,
	AddLanguageTutorial_Failed,
	PlayerOfTheWeekRequestSuccess,
	PlayerOfTheWeekRequestFailed,
	UpdateXPEarned,
	UpdateWinningsEarned,
	LocalProfileDataChanged,
}
