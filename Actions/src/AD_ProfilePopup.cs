/*
 * Carries a Facebook ID and a Player record for a profile popup to read.
 */
using UnityEngine;

public class AD_ProfilePopup : MonoBehaviour
{
	public string myFacebookID = "";
	public Player myPlayer;
}
