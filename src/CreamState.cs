/// <summary>
/// wait comes first: IceCream relies on it as the default state.
/// </summary>
public enum CreamState
{
	wait,
	working,
	moveOut,
	moveIn
}
