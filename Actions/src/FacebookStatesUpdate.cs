/// <summary>
/// The Update halves of the Facebook states: each reports its return flag.
/// </summary>
public partial class FB_ErrorState
{
	public override bool Update() { return myReturnFlag; }
}

public partial class FB_GetFakeFriends
{
	public override bool Update() { return myReturnFlag; }
}

public partial class FB_GetFriendsState
{
	public override bool Update() { return myReturnFlag; }
}

public partial class FB_InitState
{
	public override bool Update() { return myReturnFlag; }
}
