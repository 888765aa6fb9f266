/// <summary>
/// Holds Callback, a delegate type with no arguments and no result.
/// </summary>
public class CommonWorkFlow
{
	public delegate void Callback();
}
