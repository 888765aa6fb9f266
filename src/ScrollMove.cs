using UnityEngine;

/// <summary>
/// Turns the finger into the two gestures: a mostly vertical drag scrolls the camera through the
/// lines, a mostly horizontal one speeds up the line under the finger.
/// </summary>
public class ScrollMove : MonoBehaviour
{
	[HideInInspector]
	public Transform mainCameraTr;
	private float minY;
	private float maxY;
	private bool touching = false;
	private int dragType = 0;//0未定 1上下 2左右
	private Vector3 startPos;
	private Vector3 lastPos;

	public void init(float minY, float maxY, float startY)
	{
		this.minY = minY;
		this.maxY = maxY;
		mainCameraTr = Camera.main.transform;
		mainCameraTr.position = new Vector3(mainCameraTr.position.x, startY, mainCameraTr.position.z);
	}

	void Update()
	{
		if (!GameMgr.getInst().canControl)
		{
			endTouch();
			return;
		}
		Vector3 cur = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			touching = true;
			dragType = 0;
			startPos = lastPos = cur;
			return;
		}
		if (!touching)
		{
			return;
		}
		if (!Input.GetMouseButton(0))
		{
			endTouch();
			return;
		}
		// The gesture is decided once the finger has moved 10 pixels.
		if (dragType == 0 && Mathf.Abs(cur.x - startPos.x) + Mathf.Abs(cur.y - startPos.y) > 10)
		{
			dragType = Mathf.Abs(cur.y - startPos.y) > Mathf.Abs(cur.x - startPos.x) ? 1 : 2;
		}
		Camera cam = Camera.main;
		if (dragType == 1)
		{
			float y = mainCameraTr.position.y - (cam.ScreenToWorldPoint(cur).y - cam.ScreenToWorldPoint(lastPos).y);
			y = Mathf.Clamp(y, minY, maxY);
			mainCameraTr.position = new Vector3(mainCameraTr.position.x, y, mainCameraTr.position.z);
			BeltScroll.getInst().checkInCameraView(y);
		}
		else if (dragType == 2)
		{
			// The finger's rightward speed in world units a second; stopping or going left ends the boost.
			float deltaX = (cam.ScreenToWorldPoint(cur).x - cam.ScreenToWorldPoint(lastPos).x) / Time.deltaTime;
			BeltScroll.getInst().touchAccelerate(deltaX > 0 ? deltaX : 0, cam.ScreenToWorldPoint(cur));
		}
		lastPos = cur;
	}

	void endTouch()
	{
		if (touching && dragType == 2)
		{
			BeltScroll.getInst().touchAccelerate(0, Camera.main.ScreenToWorldPoint(lastPos));
		}
		touching = false;
		dragType = 0;
	}
}
