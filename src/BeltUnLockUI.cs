/*
 * Drives the two unlock buttons of a locked belt. init stores the belt id and price and greys both
 * buttons. A coroutine, started on each enable, checks every half second whether a video ad is
 * available and whether the price is affordable. Enabled buttons get coloured text with their grey
 * materials cleared, and disabled ones are greyed through ImageGrey.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BeltUnLockUI : MonoBehaviour
{
	private Button adsBtn;
	private Button moneyLockBtn;
	[HideInInspector]
	public int beltId;
	[HideInInspector]
	public BigInteger gold = 0;
	
	void Awake() {
		adsBtn = transform.Find ("adsBtn").GetComponent<Button> ();
		moneyLockBtn = transform.Find ("moneyBtn").GetComponent<Button> ();
	}

	void OnEnable(){
		StartCoroutine (updateUI ());
	}

	public void init(int id, BigInteger gold) {
		beltId = id;
		this.gold = gold;
		// Both buttons start disabled, and the next poll in updateUI turns them on if allowed.
		adsBtnInteractable (false);
		moneyLockBtnInteractable (false);
	}

	private void adsBtnInteractable(bool b) {
		adsBtn.interactable = b;
		if (b) {
			adsBtn.transform.Find ("Text").GetComponent<Text> ().color = new Color (205f / 255f, 87f / 255f, 8f / 255f, 1f);
			adsBtn.transform.Find ("icon").GetComponent<Image> ().material = null;
			adsBtn.transform.Find ("adsIcon").GetComponent<Image> ().material = null;
			adsBtn.transform.GetComponent<Image> ().material = null;
		} else {
			adsBtn.transform.Find ("Text").GetComponent<Text> ().color = new Color (71f / 255f, 78f / 255f, 80f / 255f, 1f);
			ImageGrey.OnImageGrey(adsBtn.transform.Find ("icon").GetComponent<Image> ());
			ImageGrey.OnImageGrey(adsBtn.transform.Find ("adsIcon").GetComponent<Image> ());
			ImageGrey.OnImageGrey(adsBtn.transform.GetComponent<Image> ());
		}
	}

	private void moneyLockBtnInteractable(bool b) {
		moneyLockBtn.interactable = b;
		if (b) {
			moneyLockBtn.transform.Find ("Text").GetComponent<Text> ().color = new Color (90f / 255f, 139f / 255f, 73f / 255f, 1f);
			moneyLockBtn.transform.Find ("icon").GetComponent<Image> ().material = null;
			moneyLockBtn.transform.GetComponent<Image> ().material = null;
		} else {
			moneyLockBtn.transform.Find ("Text").GetComponent<Text> ().color = new Color (75f / 255f, 75f / 255f, 75f / 255f, 1f);
			ImageGrey.OnImageGrey(moneyLockBtn.transform.Find ("icon").GetComponent<Image> ());
			ImageGrey.OnImageGrey(moneyLockBtn.transform.GetComponent<Image> ());
		}
	}

	IEnumerator updateUI(){
		while(true){
			// Belts 1 and 2 never re-enable the ads button here, so it stays greyed from init.
			if (beltId >= 3) { // 第一第二 不能观看视频
				adsBtnInteractable (SDKSupervisorDemo._ins.HasVideoADS);
			}

			if (GameMgr.getInst ().canBuy (gold)) {
				moneyLockBtnInteractable (true);
                // While the price is affordable, belt 2 shows the third guide step on the
                // grandparent transform unless a guide is already active.
                if (beltId == 2 && !GameUIMgr.getInst().guide.isGuiding())
                {
                    GameUIMgr.getInst().guide.createGuide(GuideType.Third, transform.parent.parent);
                }
			} else {
				moneyLockBtnInteractable (false);
			}
			yield return new WaitForSeconds (0.5f);
		}
	}

}
