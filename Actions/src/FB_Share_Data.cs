/// <summary>
/// The texts of a Facebook share waiting for the login.
/// </summary>
public class FB_Share_Data
{
	public string myDescription;
	public string myCaption;
	public string myName;
}
