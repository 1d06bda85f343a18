using UnityEngine;
using UnityEngine.Advertisements;

//* *******************************
//* 広告ボタン関連のスクリプト
//* *******************************
//* Unity広告関連のスクリプトです。
//* UnityAdsButtonにアタッチしてください。
using System;

/// <summary>
/// Rewarded-ad button. It grants coins, plays effects and throttles how often the button can be
/// shown.
/// </summary>
public class AdvertisingController : MonoBehaviour {

    // インスタンス化して使用する
    public static AdvertisingController myself;

    // テストモードにするか
    public bool isTestMode = true;

    //アプリID　iOS
    public string iosID = "UNITY_ADS_IOS_GAME_ID";

    //アプリID　Android
    public string androidID = "UNITY_ADS_ANDROID_GAME_ID";

    //ゲームIDを格納する変数
    private string gameID           = string.Empty;

    // 警告オブジェクト
    public GameObject Warning;

    // この下の数値を広告を見た時に獲得できる
    // コインの数値に変える
    public int addCoin = 100;

    // 広告ボタンを表示するまでの間隔の時間を分で下に入力する
    public int intervalMinuteUnityAds = 3;
    /// <summary>
    /// This interval is not read anywhere in this class.
    /// </summary>
    public int intervalMinuteUnityImobile = 2;

    // coinNumberTextにつけているタグの名前を入力する
    public string coinNumberName = "Coin";

    // コインエフェクに生成されるオブジェクトの間隔
    public float effectIntreval = 0.5f;

    // this.gameObjectを格納する変数
    public GameObject unityAdsButton            = null;

    private bool        isTimeCount     = false;
    private float       timeCount       = 0.0f;

    void Start()
    {
        // The newest instance replaces the static reference, so the last one to start wins.
        myself = this;

        if (unityAdsButton != null)
        {
            unityAdsButton.SetActive(false);
        }


        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            // 端末に合わせたIDを使う
#if UNITY_IOS
            gameID = iosID;
#else
            gameID = androidID;
#endif
            Debug.Log("gameID : " + gameID);
            // Initialize the Ads service:
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(gameID, isTestMode);
                Debug.Log("Unity Ads Init.");
            }
        }
        else
        {
            Debug.LogError("Platform not supported");
        }

        // An unset (default) DateTime is seeded with the current time, so the first interval is
        // measured from this launch.
        if (EvvaRio.Player.GetPlayer().GetLastTimeImobile() == default(DateTime))
        {
            EvvaRio.Player.GetPlayer().SetLastTimeImobile(System.DateTime.Now);
        }

        // When the flag is set, the ad timer is restarted at launch, and the flag is cleared so
        // this happens only once.
        if (EvvaRio.Player.GetPlayer().GetIsGetLastTime() == true)
        {
            EvvaRio.Player.GetPlayer().SetLastTimeUnityAds(System.DateTime.Now);
            EvvaRio.Player.GetPlayer().SetIsGetLastTime(false);
        }

        if(Warning != null){
            Warning.SetActive(false);
        }
    }

    //コインを獲得する演出
    void Update()
    {
        // タイムカウントスタート
        if (isTimeCount)
        {
            // isTimeCount is set by Push and AddCoinBonus. After effectIntreval seconds (0.5 s by
            // default) the counter bumps and the button hides.
            timeCount += Time.deltaTime;

            if (timeCount >= effectIntreval)
            {
                // 表示してるコインの値を変える
                GameObject.Find(coinNumberName).GetComponentInChildren<CoinNumberController>().BonusEffect();

                //カウントを戻す
                timeCount = 0;
                isTimeCount = false;

                //連続して押せないようにするためにUnityAdsを押せないようにする
                unityAdsButton.SetActive(false);
            }
        }
    }

    //呼出用
    public static AdvertisingController GetInstance()
    {
        if (myself == null)
        {
            // Creating a MonoBehaviour with new leaves it without a GameObject, so Unity reports
            // that instance as null.
            myself = new AdvertisingController();
        }

        return myself;
    }
    
    //広告を呼ぶか判定
    //回復が完了していたら広告呼び出し可能
    public void CheckUnityAdsTime()
    {
        // The button appears only when the interval has passed, the player has played at least
        // once, and ads are initialized. Otherwise this call only retries initialization.
        if (IsTimeElapased(EvvaRio.Player.GetPlayer().GetLastTimeUnityAds(), System.DateTime.Now, intervalMinuteUnityAds))
        {
            if (EvvaRio.Player.GetPlayer().GetPlayCount() != 0)
            {
                if (Advertisement.isInitialized)
                {
                    //広告ボタンを表示
                    unityAdsButton.SetActive(true);
                }
                else
                {
                    // UnityAds初期化
                    Advertisement.Initialize(gameID, isTestMode);
                }
            }
        }
    }

    // インスペクターにUnityの広告の追加とコインの添付変数に値を入れておけばOK
    // ボタンを押されたら実行される関数
    public void Push()
    {
        bool isCanUnityAds = true;
        
        // ネットワークに接続されているかの判定
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                // ネットワークに接続されていない場合の処理
                isCanUnityAds = false;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                // 3G/Edgeに接続されている場合の処理
                Debug.Log("キャリアデータネットワーク経由で到達可能");
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                // wifiに接続されている場合の処理
                Debug.Log("Wifiまたはケーブル経由で到達可能");
                break;
        }
        
        // UnityAds初期化
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameID, isTestMode);
            Debug.Log("Unity Ads Init.");
        }

        // The timer flag doubles as a lock: a second press while it is set shows the warning
        // instead of a second ad.
        if (!isTimeCount && isCanUnityAds)
        {
            //連続して押して動画が再生されないようにタイマースタート
            //コインが表示されるまで押せないようになります
            isTimeCount = true;

            if (Advertisement.isInitialized)
            {
                if (Advertisement.isReady())
                {
                    ShowOptions options = new ShowOptions();
                    options.pause = true;

                    //報酬があるタイプのコールバック
                    options.resultCallback = result =>
                    {
                        // 最後まで見た時だけ獲得した報酬を渡す
                        if (result == ShowResult.Finished)
                        {
                            AddCoinBonus(addCoin);
                        }
                    };

                    Advertisement.Show(null, options);
                }
                else
                {
                    Debug.Log("Advertisment.isReady is False.");
                    // 再生しなかったのでタイマーを止める
                    isTimeCount = false;
                    // ボタンを呼ばれた時にこのメソッドが呼ばれるので再生可能じゃなかったらボタンをSetActive()で非表示に
                    this.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (Warning != null)
            {
                Warning.SetActive(true);
            }
        }
    }

    // 動画を見終わったらコインを渡す処理
    public void AddCoinBonus(int coin)
    {
        EvvaRio.Player.GetPlayer().SetIsFirstUnityAds(false);

        int bfCoin = EvvaRio.Player.GetPlayer().GetCoin();
        EvvaRio.Player.GetPlayer().SetCoin(bfCoin + coin);

        // Restarts the Update timer so the coin counter animates after the reward.
        isTimeCount = true;

        AdsCoinEffects effect = unityAdsButton.GetComponentInChildren<AdsCoinEffects>();
        if (effect != null)
        {
            effect.createEffects();
        }

        EvvaRio.Player.GetPlayer().SetLastTimeUnityAds(System.DateTime.Now);
        // Saves only after the timestamp is set, so a restart cannot grant a second reward inside
        // the interval.
        EL_Singleton<EvvaRio.GameData>.GetInstance().Save();

        // スコア取得用のゲームオブジェクトを探して、スコアを獲得できる
        GameObject.Find("GameController").GetComponentInChildren<GameContoroller>().LoadCoin();
    }

    //あと何分で動画が再生できるか.
    static bool IsTimeElapased(DateTime lastTime, DateTime nowTime, int interaval = 0)
    {
        // The whole dates are subtracted, so month and year count too.
        TimeSpan dt = nowTime - lastTime;

        // A span of a day or more either way counts as elapsed.
        if (dt.Days > 0 || dt.Days < 0)
        {
            //１日以上経過.
            return true;
        }
        else if (dt.Hours > 0)
        {
            //１時間以上経過.
            return true;
        }
        else if (dt.Minutes >= interaval)
        {
            //interaval分以上経過.
            return true;
        }

        return false;
    }
}
