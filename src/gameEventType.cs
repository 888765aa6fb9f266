/// <summary>
/// Event kinds. The numbers 1 to 5 name the event items ("buff" + number) and their icons
/// (bouns_01 to bouns_05).
/// </summary>
public enum gameEventType
{
	none = 0,
	virusAccelerate = 1,
	productivityAccelerate = 2,
	mysteriousGift = 3,
	superAccelerate = 4,
	mysteriousStatue = 5,
	ads
}
