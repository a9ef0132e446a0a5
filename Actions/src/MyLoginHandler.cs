using UnityEngine;

/// <summary>
/// Logs in to Facebook. A share that waits for the login is posted once it succeeds, and dropped
/// when it fails.
/// </summary>
public class MyLoginHandler : MonoBehaviour
{
	public static MyLoginHandler instance;

	private void Awake()
	{
		instance = this;
	}

	public void FBLogin()
	{
		FB.Login(LoginCompleted);
	}

	private void LoginCompleted(bool aSucceeded)
	{
		FacebookOrganizer lOrganizer = (FacebookOrganizer)FindObjectOfType(typeof(FacebookOrganizer));
		if (!lOrganizer.myShowShareAfterFBLogin)
		{
			return;
		}
		lOrganizer.CancelShowShareAfterFBLogin();
		if (aSucceeded)
		{
			lOrganizer.PostShareToFacebook();
		}
	}
}
