/// <summary>
/// The two screen kinds that DeviceUtil.curScreenType picks between by aspect ratio.
/// </summary>
public enum ScreenType
{
	Screen_Phone,
	Screen_Pad
}
