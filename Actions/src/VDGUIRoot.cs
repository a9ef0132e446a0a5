using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GUI's root: its named variables and the objects that are sub-screens.
/// </summary>
public class VDGUIRoot : MonoBehaviour
{
	public Dictionary<string, object> myVariables = new Dictionary<string, object>();
	public List<GameObject> SubScreenGameObjects = new List<GameObject>();

	public T GetVariable<T>(string aName)
	{
		object lValue;
		return myVariables.TryGetValue(aName, out lValue) ? (T)lValue : default(T);
	}
}
