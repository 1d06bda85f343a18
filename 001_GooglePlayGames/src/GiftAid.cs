/*
 * Re-enables the gift object and hides the link object once the gift interval has passed since the
 * stored gift time and at least one game has been played.
 */
using UnityEngine;
using EvvaRio;

public class GiftAid : MonoBehaviour {
	public GameObject giftController;
	public GameObject twitterLink;

	private GiftController gc;		//ギフトオブジェクト管理

	// Use this for initialization
	void Start () {
		gc = giftController.GetComponent<GiftController>();	//ギフトオブジェクト取得
	}
	
	// Update is called once per frame
	void Update () {
		if (gc.IsTimeElapased (Player.GetPlayer ().GetLastTimeGift (), gc.intervalMinute) && Player.GetPlayer ().GetPlayCount () != 0){//最新ギフト取得時刻から一定時間経過してたらギフト有効
			giftController.SetActive (true);
			twitterLink.SetActive (false);
		}
	}

	//アプリ起動
	void OnApplicationPause(bool pauseStatus){
		if (!pauseStatus) {
			giftController.SetActive (true);
			// CheackGift may hide the gift again when the interval has not passed.
			giftController.GetComponentInChildren<GiftController> ().CheackGift ();
		}
	}
}
