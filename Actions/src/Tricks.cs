/// <summary>
/// Trick kinds; Linear, the first member, is the default value.
/// </summary>
public enum Tricks
{
	Linear,
}
