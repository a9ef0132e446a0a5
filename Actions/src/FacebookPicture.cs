/*
 * Fetches one profile image, either over HTTP or from Game Center, and wraps it in a material
 * using an unlit image shader. LoadPicture records the URL, marks loading, and has the scene's
 * FacebookOrganizer run DownloadPicture. When the download ends, SetPicture updates the ready and
 * loading flags and passes the current material to myCallback. The id overload substitutes the id
 * into ourPictureURL; for example, 42 replaces the {0} placeholder.
 */
using System.Collections;
using UnityEngine;

public class FacebookPicture
{
	/// <summary>
	/// A user's picture address; {0} is the user's id.
	/// </summary>
	public static string ourPictureURL = "https://graph.facebook.com/{0}/picture";
	
	public Material myPicture;
	private bool myPictureIsReady = false;
	private bool myPictureIsLoading = false;
	public FacebookPictureCallback myCallback; 
	
	public string myURL = "";
	
	private Task myTask;
	
	public void Unload()
	{
		myTask.stop();
	}
	
	private void Update()
	{
	}
	
	public void SetGameCenterPicture(Texture aProfilePhoto, string aProfilePath)
	{
		myURL = aProfilePath;
		
		if(myPicture !=  null)
		{
			// The previous material is destroyed at once before a new one is assigned.
			GameObject.DestroyImmediate(myPicture);
		}
		
		if(aProfilePhoto == null)
		{
		}
		else
		{
			Shader tShader = Shader.Find("BraleRio/Image Unlit");

        	myPicture = new Material(tShader);
        	myPicture.mainTexture = aProfilePhoto;
		}
	}
	
	public void LoadGameCenterPicture(string aGameCenterID)
	{
	}
	
	public void LoadGameCenterPicture(string aGameCenterID, string anURL)
	{
		myURL = anURL;
		
		myPictureIsLoading = true;
		
		GameCenterManager.instance.loadPhotoForPlayerID( aGameCenterID, false );
	}
	
	public void LoadPictureWithTask(string anURL)
	{
		
	}
	
	public void LoadPicture(string anURL)
	{
		myURL = anURL;
		myPictureIsLoading = true;
		
		// A FacebookOrganizer must exist in the scene, because the coroutine runs on that
		// component.
		FacebookOrganizer lOrganizer = (FacebookOrganizer)GameObject.FindObjectOfType(typeof(FacebookOrganizer));
		lOrganizer.StartCoR(DownloadPicture);
	}
	
	public void LoadPicture(long aUserID)
	{
		LoadPicture(string.Format(ourPictureURL, aUserID));
	}
	
	private IEnumerator DownloadPicture()
	{
		WWW lRequest = new WWW(myURL);
		yield return lRequest;
		
		// On error the callback still fires, with myPicture unchanged: null if nothing loaded
		// before.
		if(lRequest.error != null)
		{
			SetPicture(null, false);
			yield break;
		}
		myPicture = new Material(Shader.Find("BraleRio/Image Unlit"));
		myPicture.mainTexture = lRequest.texture;
		SetPicture(myPicture, true);
	}
	
	private void SetPicture(Material aMaterial, bool aSuccessFlag)
	{
		// The picture counts as ready only after a successful call with a material, and any
		// failure resets it. Loading ends in both cases, before the callback runs.
		if(aSuccessFlag)
		{
			if(aMaterial != null)
				myPictureIsReady = true;
		}
		else
		{
			myPictureIsReady = false;
		}
		
		myPictureIsLoading = false;
		
		if(myCallback != null)
		{
			myCallback(myPicture);
		}
	}
}
