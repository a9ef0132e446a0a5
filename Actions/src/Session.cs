/*
 * Holds the current user scene-wide; Awake publishes this component as ourInstance.
 */
using UnityEngine;

public class Session : MonoBehaviour
{
	public static Session ourInstance;

	public UserProfile myUser;

	private void Awake()
	{
		ourInstance = this;
	}
}
