public enum Tricks
{
	Linear,
}
