using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values for the placeholders of the language texts.
/// </summary>
public class CacheLanguageStrings : MonoBehaviour
{
	public Dictionary<string, object> myDictionary = new Dictionary<string, object>();
}
