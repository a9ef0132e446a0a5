/// <summary>
/// A running picture load; stop() ends it.
/// </summary>
public class Task
{
	public bool myIsRunning = true;

	public void stop()
	{
		myIsRunning = false;
	}
}
