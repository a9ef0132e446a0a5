/*
 * Shows one of three states for a server language request: loading, success or failure. While
 * enabled it listens on MessageCenter and switches the visible root when the outcome arrives.
 */
using UnityEngine;

public class DoingServerWorkPopup : MonoBehaviour 
{
	public GameObject myFailed;
	public GameObject myLoading;
	public GameObject mySuccess;
	
	public UILabel myFailLabel;
	public UILabel mySuccessLabel;
	
	private void OnEnable()
	{
		MessageCenter.ourInstance.AddListener(EMessageType.ChangeToEnglish_Successful, ReciveMessage);
		MessageCenter.ourInstance.AddListener(EMessageType.ChangeToEnglish_Failed, ReciveMessage);
	}
	
	/// <summary>
	/// These removals mirror the registrations in OnEnable, so a disabled popup receives no
	/// messages.
	/// </summary>
	private void OnDisable()
	{
		MessageCenter.ourInstance.RemoveListener(EMessageType.ChangeToEnglish_Successful, ReciveMessage);
		MessageCenter.ourInstance.RemoveListener(EMessageType.ChangeToEnglish_Failed, ReciveMessage);
	}
	
	/// <summary>
	/// Each success case leaves only mySuccess active and each failure case leaves only myFailed
	/// active; any other event leaves all three roots as they were.
	/// </summary>
	private void ReciveMessage(EventMessage aMessage)
	{
        switch (aMessage.myEvent)
        {
            case EMessageType.ChangeToEnglish_Successful:
            case EMessageType.AddLanguageTutorial_Successful:
                myFailed.SetActive(false);
			myLoading.SetActive(false);
			mySuccess.SetActive(true);
            break;

            case EMessageType.ChangeToEnglish_Failed:
            case EMessageType.AddLanguageTutorial_Failed:
                myFailed.SetActive(true);
			myLoading.SetActive(false);
			mySuccess.SetActive(false);
                break;
        }
	}
}
