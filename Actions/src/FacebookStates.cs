/*
 * Defines the base class for the social login and friend-loading states, together with states for
 * errors, initialisation, and fetching real or placeholder friends. Each state must implement
 * Update, which returns a bool, and may override OnEnter and OnExit. The base class holds the
 * shared flags and two keys for the no-internet and server-down cases.
 */
using UnityEngine;
using Prime31;

public partial class FB_ErrorState : FacebookState
{
	public FB_ErrorState ()
	{
	}
	
	public override void OnEnter()
	{
	}
	
	public override void OnExit()
	{
	}
}

public abstract class FacebookState
{
	protected bool myReturnFlag = false;
	
	protected string noInternet = "NO_INTERNET";
	protected string serverDown = "SERVER_IS_DOWN";
	
	protected bool myInternetDown = false;
	
	/// <summary>
	/// The only abstract member, so every concrete state has to supply it.
	/// </summary>
	public abstract bool Update();
	
	public virtual void OnEnter()
	{
	}
	
	public virtual void OnExit()
	{
	}

	protected void HandleWWWError(string error)
	{
	}
}

public partial class FB_GetFakeFriends : FacebookState
{
	public int myID = 0;
	public int myLimit = 0;
	
	private bool myStartNewCoRoutine = false;
	
	public FB_GetFakeFriends ()
	{
	}
	
	public override void OnEnter()
	{
	}
	
	public override void OnExit()
	{
	}
	
	private void GetFriendsCallback(string aString, object anObject)
	{
        // Writes the request id together with the raw response, only when
        // NetworkManager.EnableLogging is set.
        if (NetworkManager.EnableLogging)
		     Debug.Log(myID + " %%: " + aString);
	}
}

public partial class FB_GetFriendsState : FacebookState
{
	public FB_GetFriendsState ()
	{
	}
	
	public override void OnEnter()
	{
		
	}
	
	public override void OnExit()
	{
	}
	
	private void GetFriendsCallback(string aString, object anObject)
	{
	}
}

public partial class FB_InitState : FacebookState
{
	private bool myHasConnection = true;
	
	public FB_InitState ()
	{
	}
	
	public override void OnEnter()
	{
		
	}
	
	public override void OnExit()
	{
		
	}
	
	private void LoginSucceededCallback()
	{
	}
	
	private void LoginFailedCallback(P31Error anError)
	{
		
	}
	
	private void GetMeCallback(string aString, object anObject)
	{
	}
}
