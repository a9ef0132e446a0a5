/*
 * Keeps pictures keyed by user id. Awake creates the dictionary of FacebookPicture entries and the
 * list of ids queued for removal.
 */
using System.Collections.Generic;
using UnityEngine;

public class FacebookPictureManager : MonoBehaviour
{	
	private Dictionary<long, FacebookPicture> myPictures;
	private List<long> myEntriesToDelete;
	
	private void Awake()
	{
		myPictures = new Dictionary<long, FacebookPicture>();
		myEntriesToDelete = new List<long>();
	}
	
	private void Update()
	{
		
	}
	
	public void ClearPictures()
	{
	}
	
	public void LoadPicture(long aUserID, string anURL)
	{
	}
}
