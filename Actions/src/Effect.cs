using UnityEngine;

[System.Serializable]
public class Effect
{
	public Tricks myTrick = Tricks.Linear;
	/// <summary> The object of effect </summary>
	public GameObject myRoot 	= null;
	public UILabel myLabel = null;

  	
	/// <summary>
	/// This constructor copies nothing, so the result keeps the field defaults.
	/// </summary>
	public Effect (Effect effect) {}
	public Effect() {}
	
}
