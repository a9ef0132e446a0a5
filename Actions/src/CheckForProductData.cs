/*
 * Stores inspector-set references to a price label, collider and loading object, plus an amulet
 * flag.
 */
using UnityEngine;

public class CheckForProductData : MonoBehaviour
{
	public GameObject myPriceLabel	= null;
	public BoxCollider myCollider 	= null;	
	public GameObject myLoading		= null;		
	public bool isAmulet 		 	= false;
	
}
