using UnityEngine;

/// <summary>
/// The tutorial's pointer. Removing a guide moves GameMgr.guideIndex to the step after its type:
/// First (0) gives 1, the upgrade step 2 gives 3, Third (3) gives 4.
/// </summary>
public class Guide : MonoBehaviour
{
	public Transform pointer;
	[HideInInspector]
	public int curType = -1;
	[HideInInspector]
	public Transform target;

	public void createGuide(int type, Transform target)
	{
		// A step the player has already passed is not shown again.
		if (GameMgr.getInst().guideIndex > type)
		{
			return;
		}
		curType = type;
		this.target = target;
		pointer.position = target.position;
		pointer.gameObject.SetActive(true);
	}

	public bool isGuiding()
	{
		return curType >= 0;
	}

	public void removeGuide()
	{
		GameMgr.getInst().guideIndex = curType + 1;
		curType = -1;
		target = null;
		pointer.gameObject.SetActive(false);
	}

	// Hides the pointer while a panel is open without ending the guide.
	public void showHide(bool b)
	{
		pointer.gameObject.SetActive(b && isGuiding());
	}
}
