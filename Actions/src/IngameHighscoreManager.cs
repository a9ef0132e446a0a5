/*
 * Declares a highscore component and HighscoreEntry, a record pairing a user with a score, a
 * defeated flag, and current and original list positions.
 */
using UnityEngine;

public class IngameHighscoreManager : MonoBehaviour
{
	public IngameHighscoreManager()
	{
	}
}

public class HighscoreEntry
{
	public User myUser;
	public int myScore;
	public int myPosition;
	public int myOriginalPosition;
	public bool myIsDefeated;
	
	public HighscoreEntry()
	{
	}
}
