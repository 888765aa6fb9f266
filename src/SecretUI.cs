using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The consent panel. Its agree button hands over to the close callback, which records the
/// agreement and removes the panel.
/// </summary>
public class SecretUI : MonoBehaviour
{
	public Button agreeBtn;

	public void showStart(CommonWorkFlow.Callback onClose)
	{
		agreeBtn.onClick.AddListener(() =>
		{
			onClose();
		});
	}
}
