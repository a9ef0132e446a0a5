using System.Collections.Generic;
using UnityEngine;

public class MenuToRoot : MonoBehaviour
{
	public List<GameObject> myMenus = new List<GameObject>();

	/// <summary>
	/// Shows the menu of that name and hides the others.
	/// </summary>
	public void GoToMenu(string aName)
	{
		foreach (GameObject lMenu in myMenus)
		{
			lMenu.SetActive(lMenu.name == aName);
		}
	}
}
