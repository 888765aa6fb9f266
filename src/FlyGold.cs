using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The "$" amount that rises over a line after a sale. Engine pools it and parks it off screen.
/// </summary>
public class FlyGold : MonoBehaviour
{
	public Text goldTxt;

	public void fly(string text, System.Action onDone, int sellCount, int type)
	{
		goldTxt.text = "$" + text;
		// A sale with a multiplier above 1 shows in gold instead of white.
		goldTxt.color = type == 1 ? new Color(1f, 0.8f, 0.1f) : Color.white;
		transform.localPosition = new Vector3(0, 0.5f, 0);
		transform.DOMoveY(transform.position.y + 1f, 0.8f).OnComplete(() => {
			onDone();
		});
	}
}
