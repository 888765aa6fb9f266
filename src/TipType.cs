/// <summary>
/// EventUI opens tips 0 to 4 as its event numbers 1 to 5, less one.
/// </summary>
public enum TipType
{
	virusAccelerate,
	productivityAccelerate,
	mysteriousGift,
	superAccelerate,
	eventStatueTip,
	offLineTip,
	lvUpTip
}
