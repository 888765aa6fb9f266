public class CommonWorkFlow
{
	public delegate void Callback();
}

// BaseUI, BeltLevelUpUI and CommonTipUI import this namespace; nothing of it is used, and the
// declaration alone is enough for the using directive.
namespace WorkFlow
{
}
