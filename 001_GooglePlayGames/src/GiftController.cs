using UnityEngine;
using EvvaRio;

using UnityEngine.UI;

/// <summary>
/// Timed free gift: gives itemNumber copies of itemID and then hides itself until intervalMinute
/// has passed again.
/// </summary>
public class GiftController : MonoBehaviour {
	public int intervalMinute = 30;	//ギフトの間隔（分）
	public int itemID = 2101;		//アイテムのID
	public int itemNumber = 2;		//受け取るアイテムの数
	public GameObject effects;		//エフェクト
	public AudioSource audioSource;	//音
	public float destroyTime = 1.0f;//ギフトを開けてから消えるまでの時間
	public Sprite giftOpenSprite;	//ギフトを開けた時のスプライト
	public GameObject twitterLink;	//ギフトを受け取った時に表示するツイッターリンク

	private float destroy;			//ギフトオブジェクトが消えるまでの時間
	private Sprite giftSprite;		//ギフトのスプライト
	private bool canGetGift = true;	//ギフトを受け取れるか

	// Use this for initialization
	void Start () {
		giftSprite = transform.GetComponent<Image> ().sprite;	//スプライト取得
		// The first time this runs, the gift time is set to now, so the first gift comes one
		// interval after that.
		if (!Player.GetPlayer().GetIsGetLastTimeGift()) {	//最新ギフト取得時刻管理
			Player.GetPlayer().SetIsGetLastTimeGift(true);
			Player.GetPlayer().SetLastTimeGift(System.DateTime.Now);
		}
		if (audioSource != null) {
			audioSource.volume = Player.GetPlayer ().GetSoundVolume ();
		}
		destroy = destroyTime;
		CheackGift ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!canGetGift) {		//ギフトを取った後エフェクトを消す
			destroy -= Time.deltaTime;
			if (destroy <= 0) {
				foreach (Transform child in gameObject.transform) {
					Destroy (child.gameObject);
				}
				canGetGift = true;
				destroy = destroyTime;
				transform.GetComponent<Image> ().sprite = giftSprite;
				twitterLink.SetActive (true);
				gameObject.SetActive (false);
			}
		}
	}

	//押した時
	public void Push(){
		if (canGetGift) {
			canGetGift = false;
			transform.GetComponent<Image> ().sprite = giftOpenSprite;	//ギフトOPEN
			if (effects != null) {											//エフェクトがあれば
				GameObject effect = Instantiate(effects);
				effect.transform.SetParent(transform);						//エフェクト出す
			}
			GameContoroller GC = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();	//ゲームコントローラ取得
			for (int ii = 0; ii < itemNumber; ii++) {
				// Passing false gives the items without counting them as picked up during the run.
				GC.AddItem (itemID, false);									//アイテム入手
			}
			GC.ItemSave ();
			Player.GetPlayer().SetLastTimeGift(System.DateTime.Now);			//取った時間を保存

			GameData.GetInstance().Save();										//ゲームデータに保存
			// Reloading right after saving makes the in-memory data match the stored data.
			GameData.GetInstance().Load();
		}
	}

	/**
	 * 時間が経ったかどうかの判定
	 * @param lastTime 最新のギフト取得日時
	 * @param interaval 再びギフト所得ができるまでの時間（分単位）
	  */
	public bool IsTimeElapased(System.DateTime lastTime, int interaval = 0){
		System.DateTime now = System.DateTime.Now;	//今の時刻
		System.TimeSpan span = now - lastTime;	//最新ギフト取得時刻との差
		// Any span of a day or more, or a negative span such as a clock set back, counts as
		// elapsed; under a day, the hours count toward the interval.
		if (span.Days > 0 || span.Days < 0) { //一日過ぎているか、ギフト取得前ならば
			return true;
		} else if (span.TotalMinutes >= interaval) {	//分が一定以上離れていたら
			return true;
		}

		return false;
	}

	//ギフト受け取れるかチェック
	public void CheackGift(){
		// 開けた後の片付けが終わるまではそのままにする
		if (!canGetGift) return;
		// Hidden if the interval has not passed or nothing has been played yet; otherwise the link
		// is hidden while the gift shows.
		if (!IsTimeElapased (Player.GetPlayer ().GetLastTimeGift (), intervalMinute) || Player.GetPlayer ().GetPlayCount () == 0) {
			gameObject.SetActive (false);
			canGetGift = true;
		} else {
			twitterLink.SetActive (false);
		}
	}
}
