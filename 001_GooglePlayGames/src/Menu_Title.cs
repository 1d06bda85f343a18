/*
 * Controls the title screen, which also hosts the in-game help and result panels. Start and
 * Treasure hide the title, show the stop button, set the skill frame flag for standard mode,
 * record the chosen mode and tell GameController to start. Sns builds a share message from the
 * run's result and, when online, shares it with a screenshot from the Android external cache
 * directory. A later ResultButton press and Update then work through isPushShare, isGetCoin and
 * timeCount to play the reward effect and reload Title after delayShare seconds. Help presses are
 * gated by isHelp.
 */
using UnityEngine;
using EvvaRio;

public class Menu_Title : Menu
{
    /// <summary>
    /// Panels toggled by this menu; Start hides Help and Result.
    /// </summary>
    public GameObject Title;
    public GameObject Result; 
    public GameObject Help;
    /// <summary>
    /// Read by the Sns handler for the new-record flag and item count; game start is sent to the
    /// object found by the name GameController.
    /// </summary>
    public GameContoroller gc;
    public GameObject stopButton;
    /// <summary>
    /// Shown when Sns is pressed with no network.
    /// </summary>
    public GameObject warnig;
    /// <summary>
    /// Its flag is true only when the run starts in standard mode.
    /// </summary>
    public SkillItemFrame frame;

    /// <summary>
    /// Found in the Sns handler; ResultButton uses it only after a share, when isPushShare is true.
    /// </summary>
    private GameObject ShareEffect;
    /// <summary>
    /// While help is open, Start, Treasure and Help are ignored.
    /// </summary>
    private bool isHelp;
    /// <summary>
    /// isPushShare is set when a share was sent online, and isGetCoin when ResultButton has
    /// triggered the reward effect. Update clears both after the delay.
    /// </summary>
    private bool isPushShare;
    private bool isGetCoin;
    /// <summary>
    /// With 2.0, for example, Update waits after the reward press until timeCount reaches 2
    /// seconds, then reloads Title.
    /// </summary>
    public float delayShare = 2.0f;
    private float timeCount;

    public override bool OnButtonPressed(ButtonController iButton)
    {

        // Start and Treasure differ only in the treasure flag given to the player.
        if (iButton.name == "Start" && isHelp ==false)
        {
            Title.SetActive(false);
            // ストップボタンをアクティブにする
            if (stopButton != null)
            {
                stopButton.SetActive(true);
            }

            // フレームのフラグを立てる
            if (frame != null)
            {
                frame.SetActiveFlag(Player.GetPlayer().GetGameMode() == Common.gameModeStanderd);
            }

            Player.GetPlayer().SetIsGameModeTreasure(false);

            // GameControllerのに対し、ゲームスタートを伝える
            GameObject.Find("GameController").GetComponent<GameContoroller>().GameStart();
            return true;
        }

        if (iButton.name == "Treasure" && isHelp == false)
        {
            Title.SetActive(false);
            // ストップボタンをアクティブにする
            if (stopButton != null)
            {
                stopButton.SetActive(true);
            }

            // フレームのフラグを立てる
            if (frame != null)
            {
                frame.SetActiveFlag(Player.GetPlayer().GetGameMode() == Common.gameModeStanderd);
            }

            Player.GetPlayer().SetIsGameModeTreasure(true);

            // GameControllerのに対し、ゲームスタートを伝える
            GameObject.Find("GameController").GetComponent<GameContoroller>().GameStart();
            return true;
        }


        if (iButton.name == "Help" && isHelp == false)
        {
            Help.SetActive(true);
            isHelp = true;
        }

        if(iButton.name == "Help_Back" && isHelp == true)
        {
            Help.SetActive(false);
            isHelp = false;
        }


        if (iButton.name == "ResultButton")
        {
            // ResultButton has three outcomes. After a share and before the reward, it plays the
            // reward effect and leaves the Title reload to Update. With no share, it reloads Title
            // now. After the reward has already fired, only the common steps below run.
            EL_Singleton<GameData>.GetInstance().Load();

            if(isPushShare && !isGetCoin)
            {
                isGetCoin = true;
                ShareEffect.GetComponentInChildren<ShareEffectsController>().PushShareButton();
            }
            else if(!isPushShare)
            {
                SceneManager.RequestScene("Title", true);
                WeatherController.GetWeatherController().DestoryChild();
            }

            // Common to every outcome: re-enable the camera, allow achievements, clear the former
            // scene name, then save.
            GameObject.Find("CameraController").GetComponentInChildren<Camera>().enabled = true;
            Player.GetPlayer().SetCanAchieve(true);
            Player.GetPlayer().SetFormerSceneName(string.Empty);

            EL_Singleton<GameData>.GetInstance().Save();
        }

        if (iButton.name == "Character")
        {
            SceneManager.RequestScene("CharacterSelect", true);
        }

        if (iButton.name == "Collection")
        {
            SceneManager.RequestScene("Collection", true);
        }

        if (iButton.name == "Gacha")
        {
            SceneManager.RequestScene("Gacha", true);
        }

        if (iButton.name == "Record")
        {
            // Authenticate, then the immediate IsAuthrized check; the Record scene opens and login
            // is recorded only when that check passes.
            AchievementsManager.GetInstance().Authenticate();
            if(AchievementsManager.GetInstance().IsAuthrized())
            {
                SceneManager.RequestScene("Record", true);
                Player.GetPlayer().SetWasLogin(true);
            }
        }

        if (iButton.name == "Option")
        {
            SceneManager.RequestScene("Option", true);
        }

        // Blocked once the reward has been granted, until Update clears isGetCoin.
        if (iButton.name == "Sns" && !isGetCoin)
        {
            ShareEffect = GameObject.Find("ShareEffectsController");
            
            string message = string.Empty;
            bool isTreasure = Player.GetPlayer().GetIsGameModeTreasure();
            // The middle part is chosen in order: new record, then 3 or more items, then basic,
            // and each picks a treasure or basic key by mode. E.g. treasure mode, no record, 4
            // items gives Tweet_Treasure_01 + score + Tweet_TreasureItem + Tweet_Hashtag.
            if (gc.GetIsNewRecord())
            {
                message = GameString.GetString(isTreasure ? "Tweet_Treasure_01" : "Tweet_Basic_01") + Player.GetPlayer().GetScore() + 
                    GameString.GetString(isTreasure? "Tweet_TreasureNew" : "Tweet_NewRecord_01") + GameString.GetString("Tweet_Hashtag");
            }
            else if(gc.GetItemGetScore() >= 3)
            {
                message = GameString.GetString(isTreasure ? "Tweet_Treasure_01": "Tweet_Basic_01") + Player.GetPlayer().GetScore() + 
                    GameString.GetString(isTreasure ? "Tweet_TreasureItem" : "Tweet_Item_01") + GameString.GetString("Tweet_Hashtag");
            }
            else
            {
                message = GameString.GetString(isTreasure ? "Tweet_Treasure_01" : "Tweet_Basic_01") + Player.GetPlayer().GetScore() + 
                    GameString.GetString(isTreasure ? "Tweet_Treasure_02" :"Tweet_Basic_02") + GameString.GetString("Tweet_Hashtag");
            }

            
            string url = string.Empty;

            // 通信を行っている場合
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // isPushShare is set only when the network is reachable; offline presses show the
                // warning, so ResultButton still returns straight to Title.
                isPushShare = true;

                // Android-only Java bridge calls: the path is the canonical path of the activity's
                // external cache directory plus the screenshot file name, and the using blocks
                // release each Java reference.
                string texture_url = string.Empty;
                // 外部アクセス可能なキャッシュ用ディレクトリ取得
                using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = up.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaObject extDir = activity.Call<AndroidJavaObject>("getExternalCacheDir"))
                {
                    texture_url = extDir.Call<string>("getCanonicalPath") + "/" + Common.screenshotName;
                }
                Debug.Log("texture_url : " + texture_url);
                SocialConnector.Share(message, url, texture_url);

            }
            // インターネット未使用
            else
            {
                if(warnig!= null)
                {
                    warnig.SetActive(true);
                }
            }

        }

        if(iButton.name == "ModeChange")
        {
            // Toggles between standard and classic mode, then reloads Title.
            string nextMode = Player.GetPlayer().GetGameMode() == Common.gameModeStanderd ? Common.gameModeClassic : Common.gameModeStanderd;
            Player.GetPlayer().SetGameMode(nextMode);

            SceneManager.RequestScene("Title", true);
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
        // Data is loaded before the sound flag is read, so the volume set below follows the saved
        // setting.
        EL_Singleton<EvvaRio.GameData>.GetInstance().Load();

        SoundManager.GetInstance().Play(BGM_TRACK.TITLE);

        // ヘルプテキストを確実に非表示にしておく
        Help.SetActive(false);
        Result.SetActive(false);

        // Volume is derived from the flag: 1 when sound is on, 0 when muted.
        if (Player.GetPlayer().GetIsSoundPlay())
        {
            Player.GetPlayer().SetSoundVolume(1.0f);
        }
        else
        {
            Player.GetPlayer().SetSoundVolume(0.0f);
        }

        AdvertisingController.GetInstance().CheckUnityAdsTime();

        if (stopButton != null)
        {
            stopButton.SetActive(false);
        }
    }

    void Update()
    {
        // Runs only between the reward press and the reload; timeCount is reset after firing so
        // the next share starts from zero.
        if(isPushShare && isGetCoin)
        {
            Debug.Log("push share button");
            timeCount += Time.deltaTime;
            if(timeCount >= delayShare)
            {
                isPushShare = false;
                isGetCoin = false;
                SceneManager.RequestScene("Title", true);
                timeCount = 0.0f;
            }
        }
    }

    protected override void OnBack()
    {

    }
}
