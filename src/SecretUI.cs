using UnityEngine;

public class SecretUI : MonoBehaviour
{
	public void showStart(CommonWorkFlow.Callback onClose) { }
}
