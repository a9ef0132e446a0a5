/*
 * Shows a player's picture on this object's renderer: Init asks the scene's FacebookOrganizer for
 * it, passing SetPicture as the callback for the loaded material.
 */
using UnityEngine;

public class IngamePicture : MonoBehaviour
{
	public string myFacebookId = "0";

	public void Init()
	{
		FacebookOrganizer lOrganizer = (FacebookOrganizer)FindObjectOfType(typeof(FacebookOrganizer));
		// long.Parse throws on a non-numeric ID; the default "0" parses.
		lOrganizer.TryLoadPicture(long.Parse(myFacebookId), SetPicture);
	}

	private void SetPicture(Material aPicture)
	{
		GetComponent<Renderer>().material = aPicture;
	}
}
