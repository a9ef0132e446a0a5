using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's items and the rank progression, read from static_data/shop in Resources.
/// </summary>
public static class ASyncShopManager
{
	public static Progression ourProgression;
	public static List<ShopItem> ourItems;

	[Serializable]
	public class ShopData
	{
		public Progression myProgression;
		public List<ShopItem> myItems;
	}

	static ASyncShopManager()
	{
		ShopData lData = JsonUtility.FromJson<ShopData>(Resources.Load<TextAsset>("static_data/shop").text);
		ourProgression = lData.myProgression;
		ourItems = lData.myItems;
	}
}

[Serializable]
public class Progression
{
	public List<RankData> myRanks;

	/// <summary>
	/// The rank at that index; out of range, the nearest rank when clamped, else null.
	/// </summary>
	public RankData getRankForIndex(int anIndex, bool aClamp)
	{
		if (aClamp)
		{
			anIndex = Math.Max(0, Math.Min(anIndex, myRanks.Count - 1));
		}
		return anIndex >= 0 && anIndex < myRanks.Count ? myRanks[anIndex] : null;
	}
}

[Serializable]
public class ShopItem
{
	public string Mesh;
	public List<string> Skin;
}
