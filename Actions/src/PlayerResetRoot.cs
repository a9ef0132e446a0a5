/*
 * Clicking hides the reset button, shows loading and requests the user profile from the web; every
 * enable restores the button.
 */
using UnityEngine;
using P31RestKit;

public class PlayerResetRoot : MonoBehaviour 
{
	public GameObject myResetButton;
	public GameObject myLoading;
	
	public void ClickButton()
	{
		myResetButton.SetActive(false);
		myLoading.SetActive(true);
		UserProfile.GetUserProfileFromWeb();
	}
	
	private void OnEnable()
	{
		Reset();
	}

	private void Reset()
	{
		myLoading.SetActive(false);
		myResetButton.SetActive(true);
	}
	
	/// <summary>
	/// Writes aJson only on success; on error it logs and leaves the caller's string unchanged.
	/// </summary>
	private void RequestCheck(WWW aRequest, ref string aJson)
	{
		if(aRequest.error != null)
			GlobalDelegates.ourPrintDelegate("Request error: " + aRequest.error);
		else
			aJson = aRequest.text;
	}
}
