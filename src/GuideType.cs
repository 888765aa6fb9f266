/// <summary>
/// Guide steps as plain ints, because OneUpUI passes the number 2 to createGuide beside these.
/// </summary>
public static class GuideType
{
	public const int First = 0;
	public const int Third = 3;
}
