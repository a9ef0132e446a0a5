/*
 * Component that carries a level's title in a public field that can be edited in the inspector.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{		
	public string myTitle;
	
	private void Start()
	{
		
	}
}
