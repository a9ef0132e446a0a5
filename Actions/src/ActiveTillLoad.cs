using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Present while a load runs. Assets asked to be localized meanwhile are queued and localized when
/// it is gone.
/// </summary>
public class ActiveTillLoad : MonoBehaviour
{
	private static int ourActiveCount = 0;
	private List<string> myQueue = new List<string>();

	public static bool Active()
	{
		return ourActiveCount > 0;
	}

	public void StartQueue(string anAssetName)
	{
		myQueue.Add(anAssetName);
	}

	private void Awake()
	{
		ourActiveCount++;
	}

	private void OnDestroy()
	{
		ourActiveCount--;
		foreach (Object lAsset in Resources.FindObjectsOfTypeAll(typeof(Object)))
		{
			// The localized assets themselves keep their own language.
			if (myQueue.Contains(lAsset.name) && !Language.AvailableLanguages.Exists(l => Language.Lookup(lAsset.name, l) == lAsset))
			{
				LocalizedAsset.LocalizeAsset(lAsset);
			}
		}
	}
}
