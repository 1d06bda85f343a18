/*
 * Shows or hides a review request popup based on saved play counts, how many times the request was
 * postponed and how long ago, and handles its two buttons. A Yes while online ends the requests
 * for good, opens the store URL, adds addCoin coins and saves. A No counts one postponement,
 * stamps the time and saves. When the app resumes after a Yes, the coin counter plays its bonus
 * effect.
 */
using UnityEngine;

public class ReviewsInduction : MonoBehaviour {

    // Yes と答えた時に表示する警告画面を格納する
    public GameObject   warnig;

    // Yes と答えたかを格納する
    private bool        isYes   = false;

    // 最初のポップアップを出す起動回数の回数
    public int initPlayCount    = 5;
    // 再度ポップアップを出す起動回数の回数
    public int secondPlayCount  = 3;

    // 起動回数で制御するので最初のインスタンス化の場合は下の変数も初期化する
    // 再度ポップアップを出す何時間後か
    public int waitHore         = 1;
    // 最大でポップアップを出す回数
    public int maxPopCount      = 10;

    // 設定する各端末のURL
    public string androidUrl = "http://store.example/storelink_android/";
    public string iosUrl = "http://store.example/storelink_ios/";

    // レビューに答えた時に獲得できる金額
    public int addCoin = 300;
        
	// Use this for initialization
	void Start () {
        EL_Singleton<EvvaRio.GameData>.GetInstance().Load();
        if (EvvaRio.Player.GetPlayer().GetIsEndReview() == false)
        {
            // First request: with initPlayCount 5, it shows from the fifth play onward, as long as
            // No has never been pressed.
            if (initPlayCount <= EvvaRio.Player.GetPlayer().GetPlayCount() && EvvaRio.Player.GetPlayer().GetCountLaterPush() == 0)
            {
                // 最初の懇願を表示
                Debug.Log("Initial notification");
            }
            else if (secondPlayCount <= EvvaRio.Player.GetPlayer().GetTemPlayCount() && EvvaRio.Player.GetPlayer().GetCountLaterPush() > 0)
            {
                // 指定時間後なら表示
                if ((System.DateTime.UtcNow - EvvaRio.Player.GetPlayer().GetLastTimeReview()).TotalHours >= waitHore)
                {
                    // 2回目以降の懇願を表示
                    Debug.Log("The second and subsequent notification");
                    // 起動回数を初期化する
                    EvvaRio.Player.GetPlayer().SetTemPlayCount(0);
                }
                // 指定時間待ってないので非表示
                else
                {
                    // Later requests need both secondPlayCount plays since the last reset and
                    // waitHore hours since the last No, measured in UTC; showing one resets that
                    // play count to 0, and otherwise the popup hides.
                    this.gameObject.SetActive(false);
                }
            }
            // それ以外は表示してもらわない。
            else
            {
                // オブジェクト非表示
                this.gameObject.SetActive(false);
            }
        }
        else{
            this.gameObject.SetActive(false); 
        }
    }

    // Yes ボタン
    public void PushYes()
    {
        int bfCoin  = 0;

        string url = string.Empty;

        url = androidUrl;

        // Only a reachable network gives the reward; offline shows the warning and returns before
        // the coin display and children are touched, so the popup stays usable.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                // ネットワークに接続されていない場合の処理
                if (warnig != null)
                {
                    warnig.SetActive(true);
                }
                return;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                // wifiに接続されている場合の処理
                EvvaRio.Player.GetPlayer().SetIsEndReview(true);
                Application.OpenURL(url);
                bfCoin = EvvaRio.Player.GetPlayer().GetCoin();
                EvvaRio.Player.GetPlayer().SetCoin(bfCoin + addCoin);
                EL_Singleton<EvvaRio.GameData>.GetInstance().Save();
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                // 3G/Edgeに接続されている場合の処理
                EvvaRio.Player.GetPlayer().SetIsEndReview(true);
                Application.OpenURL(url);
                bfCoin = EvvaRio.Player.GetPlayer().GetCoin();
                EvvaRio.Player.GetPlayer().SetCoin(bfCoin + addCoin);
                EL_Singleton<EvvaRio.GameData>.GetInstance().Save();
                break;                
        }

        GameObject.Find("GameController").GetComponentInChildren<GameContoroller>().LoadCoin();
        isYes = true;
        // Only the children are destroyed, and this object stays active, so OnApplicationPause can
        // still run the coin effect when the app returns after OpenURL.
        foreach (Transform child in this.gameObject.transform)
        {
            Destroy(child.gameObject);
        }

    }

    // No ボタン
    public void PushNo()
    {
        EvvaRio.Player.GetPlayer().SetCountLaterPush(EvvaRio.Player.GetPlayer().GetCountLaterPush() + 1);

        // With maxPopCount 10, the tenth No ends the requests permanently.
        if (EvvaRio.Player.GetPlayer().GetCountLaterPush() >= maxPopCount)
        {
            EvvaRio.Player.GetPlayer().SetIsEndReview(true);
        }
        EvvaRio.Player.GetPlayer().SetLastTimeReview(System.DateTime.UtcNow);
        EL_Singleton<EvvaRio.GameData>.GetInstance().Save();
        this.gameObject.SetActive(false);
    }

    // アプリが一時停止、起動時に呼ばれる処理
    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus false means the app is resuming, and isYes limits the effect to after a Yes.
        if (pauseStatus == false && isYes)
        {
            GameObject.Find("Coin").GetComponentInChildren<CoinNumberController>().BonusEffect();
            this.gameObject.SetActive(false);
            //コイン獲得演出
        }
    }
}
