/*
 * Holds one shared in-memory record of the player's progress, settings and session flags, reached
 * through GetPlayer, which creates it on first use. Nearly all members are plain get/set pairs
 * over private fields. Only SetAcquisitionNumber, SetRiverSeed and SetEnemyRandSeed transform
 * their input. List getters and setters hand out and store the caller's list reference itself, so
 * edits on either side show on the other. Nothing in this class loads or saves data, and fields
 * the constructor does not set start at their type default (0, false or null).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace EvvaRio
{
    //プレイヤーデータ管理クラス.
    public class Player
    {
        /// <summary>
        /// Backing field for GetPlayer; it stays null until the first call.
        /// </summary>
        private static Player sMySelf;          //自分自身.

        /// <summary>
        /// Four separate best scores exist, each with its own get/set pair; nothing in this class
        /// compares them with score or updates them.
        /// </summary>
        private int   personalBest;             //プレイヤーの自己ベストスコア(usingGems)
        private int   personalBest_standard;    //プレイヤーの自己ベストスコア(standard)
        private int   treasureBest;             //プレイヤーの自己ベストスコア(usingTreasure)

        private int   treasureBest_standard;    //プレイヤーの自己ベストスコア(treasure)
        
        /// <summary>
        /// coin is the balance written by SetCoin and totalCoin is a separate amount; neither
        /// setter checks for negative values.
        /// </summary>
        private int   coin;                     //プレイヤーの所持コイン.
        
        /// <summary>
        /// acquisitionItem and acquisitionNumber are separate lists; this class does not check that
        /// they have the same length or order.
        /// </summary>
        private List<int> acquisitionItem;      //入手したアイテムリスト.
        
        private List<int> acquisitionNumber;    //入手した数を保存する.
        
        private List<int> newItemsID;           //新規獲得アイテム(reasure)
        
        /// <summary>
        /// The constructor does not create this list, so GetSkillOpenCharacter returns null until
        /// SetSkillOpenCharacter is called.
        /// </summary>
        private List<int> skillOpenCharacter;   //スキルを解放したキャラクター(Tutorial)

        /// <summary>
        /// Also left unset by the constructor, so it is null until SetGooglePlayProgress runs.
        /// </summary>
        private List<float> googlePlayProgress; //GooglePlayの実績解除率.

        private int collectionCategoryID;       //入手したカテゴリー番号.
        
        private int playerCharacterID;          //プレイヤーのキャラクター番号.
        
        private int totalScore;                 //スコアの合計.
        
        private int totalCoin;                  //コインを取得した回数に関係なく取得したコインの量.
        
        private int playCount;                  //プレイした回数.
        
        /// <summary>
        /// The eight die-type counters are independent ints, each written only through its own
        /// setter; no total is kept.
        /// </summary>
        private int dieTypeArrow;               //死亡タイプごとの死亡回数
        
        private int dieTypeSlash;               //死亡タイプごとの死亡回数
        
        private int dieTypeFlame;               //死亡タイプごとの死亡回数
        
        private int dieTypeThunder;             //死亡タイプごとの死亡回数
        
        private int dieTypeRiver;               //死亡タイプごとの死亡回数
        
        private int dieTypeFlowed;              //死亡タイプごとの死亡回数
        
        private int dieTypeDeadLine;            //死亡タイプごとの死亡回数

        private int dieTypeWind;                //死亡タイプごとの死亡回数
        
        private int openChestCount;             //宝箱を開けた回数

        /// <summary>
        /// Created empty by the constructor and replaced as a whole by SetOpenAchievementID.
        /// </summary>
        private List<int> openAchievementID;    //開放された実績リスト
        
        /// <summary>
        /// Not set by the constructor, so sound starts off (false), and soundVolume starts at 0
        /// until their setters run.
        /// </summary>
        private bool  isSoundPlay;              //音を鳴らすか切り替えるフラグ (true=鳴らす false=鳴らさない)
        
        private bool  isTablet;                 //プレイヤーがタブレットを使用しているか(true=空間3倍 false=それ以外)
        
        private bool isFirstUnityAds;           //動画広告が見られるか(true=見られる false=見られない)
        
        private bool canPushNotification;       //通知のセッティング (true = 通知を送る false=送らない)

        private bool wasLogin;                  //goolePlayにログインしているか

        private bool isEndReview;               //評価画面が最後まで表示されたか

        /// <summary>
        /// The DateTime fields the constructor sets get new DateTime(), which equals
        /// DateTime.MinValue; lastTimeReview is not set there but holds that same default.
        /// </summary>
        private DateTime lastTimeGift;          //ガチャをはやく引く為にガチャを引いた最後の時間

        private int lastOpenCharacter;          //ゲット演出が終わってないキャラクターのID

        private int countLaterPush;             //評価を後でシュぽらせた回数

        private DateTime lastTimeReview;        //評価を後でに押してしまった時間
        
        private int tutorialNumbers;            //最終チュートリアル番号

        private bool endSkillOpenTutrial;       //スキル解放チュートリアル終了フラグ

        
        /// <summary>
        /// 5/7から新たに作る変数
        /// </summary>
        private int tutorialNumber;

        /// <summary>
        /// score is separate from totalScore, and SetScore overwrites it rather than adding.
        /// </summary>
        private int score;                      //スコアの合計 リザルトのスコアとは別

        private int itemGetCount;               //アイテムゲット数
        
        private int viewCharacterID;            //図鑑で表示するキャラクターの番号
        

        
        private float soundVolume;              //プレイヤーの音量の大きさ　(0~1)
        
        private bool isInitialStartUp;          //起動目初めか
        
        /// <summary>
        /// With non-negative steps SetRiverSeed keeps this in 0 to 98, because reaching 99 wraps it
        /// to 0.
        /// </summary>
        private int riverSeed;                  //川に発生する石の種類をランダムにするシード値
        
        private List<bool> wasRelease;          //解放されたキャラクター達
        
        private bool canAchive;                 //実績入手ができるかどうか
        
        /// <summary>
        /// Starts at a random value from 0 to 99 and is redrawn by SetEnemyRandSeed.
        /// </summary>
        private int enemyRandSeed;              //敵の種類をランダムにするシード値
        
        private bool isNewRecord;               //ゲームオーバーの時に新しい記録だったかどうか
        
        private int characterSelectPage;        //キャラクターを選ぶジ画面で最後に表示していたページ
        
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string direction;               //前に川の流れてた方向
        
        private float beforeRiverSpeed;         //前にゲームした川の速度
        
        private DateTime lastTimeImobile;       //最後にImobileのインセンティブ動画を見た時間

        private DateTime lastTimeUnityAds;      //最後にUnityAdsのインセンティブ動画を見た時間

        private bool isGetLastTime;             //初めてInobileを開いて、時間を取得しているか :　フラグが立ってたら取得して、前回の時間と比較

        private bool isGetLastTimeGift;         //最終ガチャからガチャ結果szたってるか

        private bool isMenuTutorial;            //メニュー

        private bool isGetCharacter;            //チュートリアルでのキャラゲットフラグ

        private int temPlayCount;               //ゲームプレイ回数一時保存

        private string formerSceneName;         //直前のシーン名 (チュートリアルでのみ使用)
        
        private bool canUpdata;                 //バージョンアップしたかどうか (UpdataManager,TitleMenu)

        /// <summary>
        /// gameMode and isGameModeTreasure are stored separately; setting one does not update the
        /// other.
        /// </summary>
        private string gameMode;                //ゲームモード 通常スタンダードか宝箱を取りに行くのか

        private bool isGameModeTreasure;        //ゲームモードが宝箱を取りに行くモード否かどうか

        //コンストラクタ.
        public Player()
        {
            // Five of the seven list fields are created here; skillOpenCharacter and
            // googlePlayProgress stay null.
            acquisitionItem    = new List<int>();
            acquisitionNumber  = new List<int>();
            openAchievementID  = new List<int>();
            newItemsID         = new List<int>();
            wasRelease         = new List<bool>();

            isInitialStartUp   = true;
            canAchive          = true;
            riverSeed          = 0;
            // Next(100) returns a value from 0 to 99 inclusive.
            System.Random randam = new System.Random();
            enemyRandSeed      = randam.Next(100);
            isNewRecord        = false;
            characterSelectPage = 0;
            beforeRiverSpeed   = 0f;
            direction          = String.Empty;
            lastTimeImobile    = new DateTime();
            lastTimeUnityAds   = new DateTime();
            lastTimeGift       = new DateTime();
            // isGetLastTime starts true while isGetLastTimeGift starts false.
            isGetLastTime      = true;
            isGetLastTimeGift  = false;
            isMenuTutorial     = false;
            isGetCharacter     = false;
            canUpdata          = false;
            
            temPlayCount       = 0;
            formerSceneName    = String.Empty;


            // The standard mode string and the false treasure flag agree at start; later calls
            // have to keep the two in step themselves.
            gameMode           = "stage_standard";
            isGameModeTreasure = false;
        }
        
        /// <summary>
        /// データの初期化.
        /// </summary>
        public void Clear()
        {
            
        }

        /// <summary>
        /// このクラスを取得.
        /// </summary>
        public static Player GetPlayer()
        {
            // The first call builds the instance with the constructor defaults, and each later
            // call returns that same object.
            if ( sMySelf == null )
            {
                sMySelf = new Player();
            }
            return sMySelf;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(usingGems)を取得.
        /// </summary>
        public int GetPersonalBast()
        {
            return personalBest;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(usingGems)をセット.
        /// </summary>
        public void SetPersonalBast( int bast )
        {
            personalBest = bast;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(standard)を取得.
        /// </summary>
        public int GetPersonalBestStandard()
        {
            return personalBest_standard;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(standard)をセット.
        /// </summary>
        public void SetPersonalBestStandard( int best )
        {
            personalBest_standard = best;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(treasure)を取得.
        /// </summary>
        public int GetTreasureBest()
        {
            return treasureBest;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(trasure)をセット.
        /// </summary>
        public void SetTreasureBest( int best )
        {
            treasureBest = best;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(treasure)を取得.
        /// </summary>
        public int GetTreasureBestStandard()
        {
            return treasureBest_standard;
        }
        
        /// <summary>
        /// プレイヤーの自己ベストスコア(trasure)をセット.
        /// </summary>
        public void SetTreasureBestStandard( int best )
        {
            treasureBest_standard = best;
        }

        /// <summary>
        /// プレイヤーのコイン枚数を取得.
        /// </summary>
        public int GetCoin()
        {
            return coin;
        }

        /// <summary>
        /// プレイヤーのコイン枚数をセット.
        /// </summary>
        public void SetCoin( int coin )
        {
            // Stores any int, negatives included; nothing here adds to or subtracts from the
            // balance.
            this.coin = coin;
        }
        
        /// <summary>
        /// 入手アイテムリストを取得.
        /// </summary>
        public List<int> GetAcquisitionItem()
        {
            // Returns the stored list itself, so Add or Remove by the caller changes the player's
            // data directly.
            return acquisitionItem;
        }
        
        /// <summary>
        /// 入手アイテムリストをセット.
        /// </summary>
        public void SetAcquisitionItem( List<int> item )
        {
            // Stores the given reference as is; null is accepted, and later edits to that list by
            // the caller show up here.
            acquisitionItem = item;
        }
        
        /// <summary>
        /// 入手アイテムの量を取得.
        /// </summary>
        public List<int> GetAcquisitionNumber()
        {
            return acquisitionNumber;
        }
        
        /// <summary>
        /// 入手アイテムの量をセット.
        /// </summary>
        public void SetAcquisitionNumber( List<int> number )
        {
            // Clamps in place: entries above 99 become 99 inside the caller's own list, which is
            // then stored by reference. Example: [5, 120, 99] becomes [5, 99, 99]. Values below 0
            // pass through, and a null list throws at number.Count.
            for( int i = 0 ; i < number.Count ; i++ )
            {
                if( number[i] > 99 )
                {
                    number[i] = 99;
                }
            }
            acquisitionNumber = number;
        }

        /// <summary>
        /// 入手カテゴリー番号を取得.
        /// </summary>
        public int GetCategoryID()
        {
            return collectionCategoryID;
        }
        
        /// <summary>
        /// 入手カテゴリー番号をセット.
        /// </summary>
        public void SetCategoryID( int id )
        {
            collectionCategoryID = id;
        }
        
        /// <summary>
        /// プレイヤーのキャラクター番号を取得.
        /// </summary>
        public int GetCharacterID()
        {
            return playerCharacterID;
        }
        
        /// <summary>
        /// プレイヤーのキャラクター番号をセット.
        /// </summary>
        public void SetCharacterID( int id )
        {
            // No range check; any int id is stored.
            playerCharacterID = id;
        }
        
        /// <summary>
        /// 図鑑で表示するキャラクター番号を取得.
        /// </summary>
        public int GetViewCharacterID()
        {
            return viewCharacterID;
        }
        
        /// <summary>
        /// 図鑑で表示するキャラクター番号をセット.
        /// </summary>
        public void SetViewCharacterID( int id )
        {
            viewCharacterID = id;
        }


        /// <summary>
        /// プレイヤーのスコアを取得.
        /// </summary>
        public int GetScore()
        {
            // Returns the last value written by SetScore, which overwrites rather than
            // accumulates.
            return score;
        }
        
        /// <summary>
        /// プレイヤーのスコアをセット.
        /// </summary>
        public void SetScore( int score )
        {
            this.score = score;
        }

        
        /// <summary>
        /// 総合スコアを取得.
        /// </summary>
        public int GetTotalScore()
        {
            return totalScore;
        }
        
        /// <summary>
        /// 総合スコアをセット.
        /// </summary>
        public void SetTotalScore( int score )
        {
            totalScore = score;
        }
        
        /// <summary>
        /// 総合獲得コイン数を取得.
        /// </summary>
        public int GetTotalCoin()
        {
            return totalCoin;
        }
        
        /// <summary>
        /// 総合獲得コイン数をセット.
        /// </summary>
        public void SetTotalCoin( int coin )
        {
            // Overwrites the amount; this class never adds to it.
            totalCoin = coin;
        }
        
        /// <summary>
        /// プレイ回数を取得.
        /// </summary>
        public int GetPlayCount()
        {
            return playCount;
        }
        
        /// <summary>
        /// プレイ回数をセット.
        /// </summary>
        public void SetPlayCount( int count )
        {
            playCount = count;
        }

        /// <summary>
        /// アローで死亡回数を取得
        /// </summary>
        public int GetDieTypeArrow()
        {
            return dieTypeArrow;
        }

        /// <summary>
        /// アローで死亡回数をセット
        /// </summary>
        public void SetDieTypeArrow( int count )
        {
            // Replaces the count rather than incrementing it; the other die-type setters work the
            // same way.
            dieTypeArrow = count;
        }
        /// <summary>
        /// スラッシュで死亡回数を取得
        /// </summary>
        public int GetDieTypeSlash()
        {
            return dieTypeSlash;
        }

        /// <summary>
        /// スラッシュで死亡回数をセット
        /// </summary>
        public void SetDieTypeSlash( int count )
        {
            dieTypeSlash = count;
        }
        /// <summary>
        /// フレイムで死亡回数を取得
        /// </summary>
        public int GetDieTypeFlame()
        {
            return dieTypeFlame;
        }

        /// <summary>
        /// フレイムで死亡回数をセット
        /// </summary>
        public void SetDieTypeFlame( int count )
        {
            dieTypeFlame = count;
        }
        /// <summary>
        /// サンダーで死亡回数を取得
        /// </summary>
        public int GetDieTypeThunder()
        {
            return dieTypeThunder;
        }

        /// <summary>
        /// サンダーで死亡回数をセット
        /// </summary>
        public void SetDieTypeThunder( int count )
        {
            dieTypeThunder = count;
        }
        /// <summary>
        /// リバーで死亡回数を取得
        /// </summary>
        public int GetDieTypeRiver()
        {
            return dieTypeRiver;
        }

        /// <summary>
        /// リバーで死亡回数をセット
        /// </summary>
        public void SetDieTypeRiver( int count )
        {
            dieTypeRiver = count;
        }
        /// <summary>
        /// フローで死亡回数を取得
        /// </summary>
        public int GetDieTypeFlowed()
        {
            return dieTypeFlowed;
        }

        /// <summary>
        /// フローで死亡回数をセット
        /// </summary>
        public void SetDieTypeFlowed( int count )
        {
            dieTypeFlowed = count;
        }
        /// <summary>
        /// 制限時間で死亡回数を取得
        /// </summary>
        public int GetDieTypeDeadLine()
        {
            return dieTypeDeadLine;
        }

        /// <summary>
        /// 制限時間で死亡回数をセット
        /// </summary>
        public void SetDieTypeDeadLine( int count )
        {
            dieTypeDeadLine = count;
        }

        /// <summary>
        /// 風で死亡回数を取得
        /// </summary>
        public int GetDieTypeWind()
        {
            return dieTypeWind;
        }

        /// <summary>
        /// 風で死亡回数をセット
        /// </summary>
        public void SetDieTypeWind( int count )
        {
            dieTypeWind = count;
        }

        /// <summary>
        /// オープンボックスの回数を取得
        /// </summary>
        public int GetOpneChestCoutn()
        {
            // Pairs with SetOpenChestCount; the value is stored and returned as is.
            return openChestCount;
        }

        /// <summary>
        /// オープンボックスの回数をセット
        /// </summary>
        public void SetOpenChestCount( int count )
        {
            openChestCount = count;
        }
        /// <summary>
        /// アイテムをゲットした回数を取得
        /// </summary>
        public int GetItemGetCount()
        {
            return itemGetCount;
        }

        /// <summary>
        /// アイテムをゲットした回数をセット
        /// </summary>
        public void SetItemGetCount( int count )
        {
            itemGetCount = count;
        }


        //---------------実績-----------------
        /// <summary>
        /// オープンした実績リスト
        /// </summary>
        public List<int> GetOpenAchievementID()
        {
            // Returns the stored list itself, so a caller's changes alter the player's data.
            return openAchievementID;
        }

        /// <summary>
        /// オープンした実績リストをセット
        /// </summary>
        public void SetOpenAchievementID( List<int> list )
        {
            openAchievementID = list;
        }
        //-----------------------------------
        
        //--------------------Audio---------------------//
        /// <summary>
        /// プレイヤーの音を鳴らすか、鳴らさないをかえす関数 (true=鳴らす false=鳴らさない)
        /// </summary>
        public bool GetIsSoundPlay()
        {
            return isSoundPlay;
        }

        /// <summary>
        /// プレイヤーの音を鳴らすか、鳴らさないをセットする関数 (true=鳴らす false=鳴らさない)
        /// </summary>
        public void SetIsSoundPlay( bool isPlay )
        {
            isSoundPlay = isPlay;
        }

        //プレイヤーの音量の大きさを取得
        public float GetSoundVolume()
        {
            return soundVolume;
        }

        //プレイヤーの音量の大きさをセット
        public void SetSoundVolume( float volume = 0 )
        {
            // Called with no argument, the volume becomes 0; no range check keeps it within 0 to
            // 1.
            soundVolume = volume;
        }
        //-----------------------------------------------//
        
        
        //-------------isInitialStartUp--------------//
        /// <summary>
        /// プレイヤーの起動目初めかどうかを教えてくれる関数 (true=初めて false=以前に起動済み)
        /// </summary>
        public bool GetIsInitialStartUp()
        {
            return isInitialStartUp;
        }

        /// <summary>
        /// プレイヤーの起動目初めかどうかをセットする関数 (true=初めて false=以前に起動済み)
        /// </summary>
        public void SetIsInitialStartUp( bool isInitial )
        {
            // Starts true from the constructor and keeps whatever value was last set.
            isInitialStartUp = isInitial;
        }
        //-------------isInitialStartUp--------------//
        
        
        //-------------isTablet-------------//
        //プレイヤーがタブレットを使用しているかを教えてくれます
        public bool GetIsTablet()
        {
            return isTablet;
        }

        //プレイヤーがタブレットを使用しているかをセットします
        public void SetIsTablet( bool isTablet )
        {
            this.isTablet = isTablet;
        }
        //-------------isTablet-------------//

    
        
        //--------------RiverSeed--------------//

        /// <summary>
        //プレイヤーの川削除用シード値を取得
        /// </summary>
        public int GetRiverSeed()
        {
            return riverSeed;
        }

        /// <summary>
        //プレイヤーの川削除用シード値をセット
        /// </summary>
        public void SetRiverSeed( int seed )
        {
            // Adds to the current value instead of replacing it. Example: 90 with seed 5 gives 95;
            // another 5 gives 100, which wraps to 0. A negative seed can take it below 0, since
            // only the upper bound is checked.
            riverSeed += seed;
            if ( riverSeed >= 99 )
            {
                riverSeed = 0;
            }
        }
        //--------------------------------------//

        //--------------wasRelease-------------//
        /// <summary>      
        //キャラクター解放状況取得
        /// </summary>
        public List<bool> GetWasRelease()
        {
            // Starts empty from the constructor, so indexing it before entries are added throws
            // ArgumentOutOfRangeException.
            return wasRelease;
        }

        /// <summary>
        //キャラクター解放状況セット
        /// </summary>
        public void SetWasRelease( List<bool> release )
        {
            wasRelease = release;
        }
        //------------------------------------------------------------------//
        
        //--------------実績取得可能か-------------//
        /// <summary>      
        //実績取得状況取得
        /// </summary>
        public bool GetCanAchieve()
        {
            // Starts true from the constructor.
            return canAchive;
        }

        /// <summary>
        //実績取得状況セット
        /// </summary>
        public void SetCanAchieve( bool achieve )
        {
            canAchive = achieve;
        }
        //------------------------------------------------------------------//
        
        //--------------敵削除用シード値------------//
        
        /// <summary>      
        //敵削除用シード値を取得
        /// </summary>
        public int GetEnemyRandSeed()
        {
            return enemyRandSeed;
        }

        /// <summary>
        //敵削除用シード値をセット
        /// </summary>
        public void SetEnemyRandSeed( int seed )
        {
            // Also accumulates. Example: 95 plus 10 is 105, above 100, so a new value from 0 to 99
            // is drawn; a total of exactly 100 is kept. A seed of 0 always forces a redraw.
            enemyRandSeed += seed;
            if ( enemyRandSeed > 100 || seed == 0 )
            {
                System.Random randam = new System.Random();
                enemyRandSeed = randam.Next( 100 );
            }
        }
        //------------------------------------------------------------------//
        
        
        //-------------------narlow Reocrd---------------------//
        
        /// <summary>
        //新しいレコードだったかどうかを取得
        /// </summary>
        public bool GetIsNewRecord()
        {
            return isNewRecord;
        }

        /// <summary>
        //新しいレコードだったかどうかをセット
        /// </summary>
        public void SetIsNewRecord( bool isNew )
        {
            isNewRecord = isNew;
        }
        //------------------------------------------------------//
        
        
        //-------------------Page---------------------//
        /// <summary>
        //キャラクターを選ぶページにて,最後に表示していたページ
        /// </summary>
        public int GetPage()
        {
            // Starts at 0 from the constructor; the setter does no bounds check.
            return characterSelectPage;
        }

        /// <summary>
        //キャラクターを選ぶページにて,最後に表示していたページ
        /// </summary>
        public void SetPage( int page )
        {
            characterSelectPage = page;
        }
        //------------------------------------------------------//
        
        
        //-------------------isFirstUnityAds---------------------//
        /// <summary>
        //動画広告が見られるかを取得
        /// </summary>
        public bool GetIsFirstUnityAds()
        {
            // Not set by the constructor, so it is false until SetIsFirstUnityAds runs.
            return isFirstUnityAds;
        }

        /// <summary>
        //動画広告が見られるかをセット
        /// </summary>
        public void SetIsFirstUnityAds( bool isFirst )
        {
            isFirstUnityAds = isFirst;
        }
        //------------------------------------------------------//
        
        //------------direction---------//
        /// <summary>
        //前に川が流れていた方向
        /// </summary>     
        public string GetBeforeDirection()
        {
            // Empty string until the first SetBeforeDirection; the setter also accepts null.
            return direction;
        }

        /// <summary>
        //前に川が流れていた方向
        /// </summary>     
        public void SetBeforeDirection( string direction )
        {
            this.direction = direction;
        }
        //---------------------------------//
        
        //------------beforeRiverSpeed---------//
        /// <summary>
        //前にゲームした川の速度
        /// </summary>     
        public float GetBeforeSpeed()
        {
            return beforeRiverSpeed;
        }

        /// <summary>
        //前にゲームした川の速度
        /// </summary>     
        public void SetBeforeSpeed(  float speed )
        {
            beforeRiverSpeed = speed;
        }
        //---------------------------------//
        
        //----------lastTimeImobile--------//
        /// <summary>
        //インモビの最終閲覧時間を取得
        /// </summary>
        public DateTime GetLastTimeImobile()
        {
            // DateTime.MinValue until SetLastTimeImobile is called.
            return lastTimeImobile;
        }

        /// <summary>
        //インモビの最終閲覧時間をセット
        /// </summary>
        public void SetLastTimeImobile( DateTime time )
        {
            lastTimeImobile = time;
        }

        
        //----------lastTimeUnityAds--------//
        /// <summary>
        //UnityAdsの最終閲覧時間を取得
        /// </summary>
        public DateTime GetLastTimeUnityAds()
        {
            return lastTimeUnityAds;
        }

        /// <summary>
        //UnityAdsの最終閲覧時間をセット
        /// </summary>
        public void SetLastTimeUnityAds( DateTime time )
        {
            lastTimeUnityAds = time;
        }

        
        //--------------isGetLastTime----------//
        /// <summary>
        //isGetLastTimeの情報を取得
        /// </summary>
        public bool GetIsGetLastTime()
        {
            // Starts true, unlike most flags in this class.
            return isGetLastTime;
        }

        /// <summary>
        //isGetLastTimeの情報をセット
        /// </summary>
        public void SetIsGetLastTime( bool isGet )
        {
            isGetLastTime = isGet;
        }
        
        //--------------isMenuTutorial----------//
        /// <summary>
        //チュートリアル情報を取得
        /// </summary>
        public bool GetIsMenuTutorial()
        {
            // Starts false from the constructor.
            return isMenuTutorial;
        }

        /// <summary>
        //チュートリアル情報をセット
        /// </summary>
        public void SetIsMenuTutorial( bool isTutorial )
        {
            isMenuTutorial = isTutorial;
        }
        
        
        //-----------newItem----------//
        /// <summary>
        //折りたたみメニューの新規アイテム情報を取得
        /// </summary>
        public List<int> GetnewItemsID()
        {
            // Returns the live list created by the constructor.
            return newItemsID;
        }

        /// <summary>
        //折りたたみメニューの新規アイテム情報をセット
        /// </summary>
        public void SetnewItemsID( List<int> newItems )
        {
            newItemsID = newItems;
        }
        
        //-----------canPushNotification----------//
        /// <summary>
        //プッシュ通知するかしないかの設定情報を取得
        /// </summary>
        public bool GetCanPushNotification()
        {
            // Not set by the constructor, so false by default.
            return canPushNotification;
        }

        /// <summary>
        //プッシュ通知するかしないかの設定情報をセット
        /// </summary>
        public void SetCanPushNotification( bool canPush )
        {
            canPushNotification = canPush;
        }

        
        //-----------lastTimeGift----------//
        /// <summary>
        //最後にガチャを引いた時間を取得
        /// </summary>
        public DateTime GetLastTimeGift()
        {
            // DateTime.MinValue until SetLastTimeGift is called.
            return lastTimeGift;
        }

        /// <summary>
        //最後にガチャを引いた時間をセット
        /// </summary>
        public void SetLastTimeGift( DateTime time )
        {
            lastTimeGift = time;
        }
        
        
        //------------isGetLastTimeGift----------//
        /// <summary>
        //isGetLastTimeGiftを取得
        /// </summary>
        public bool GetIsGetLastTimeGift()
        {
            return isGetLastTimeGift;
        }

        /// <summary>
        //isGetLastTimeGiftをセット
        /// </summary>
        public void SetIsGetLastTimeGift( bool isGet )
        {
            isGetLastTimeGift = isGet;
        }

        //------------lastOpenCharacter-----------//
        /// <summary>
        //ガチャで手に入れたキャラクター演出をしていな買ったキャラクタID
        /// </summary>
        public int GetLastOpenCharacter()
        {
            // 0 until SetLastOpenCharacter is called.
            return lastOpenCharacter;
        }

        /// <summary>
        //ガチャで手に入れたキャラクター演出をしていな買ったキャラクタIDをセット
        /// </summary>
        public void SetLastOpenCharacter( int id )
        {
            lastOpenCharacter = id;
        }

        //-------------isGetCharacter-------------//
        /// <summary>
        //チュートリアルでガチャを引いた時に真が取得できる
        /// </summary>
        public bool GetIsGetCharacter()
        {
            // Starts false from the constructor.
            return isGetCharacter;
        }

        /// <summary>
        //チュートリアルでガチャを引いた時に真が取得できます
        /// </summary>
        public void SetIsGetCharacter( bool isGet )
        {
            isGetCharacter = isGet;
        }

        //----------wasLogin--------------//
        /// <summary>
        //googlePlayゲームにログインしているか
        /// </summary>
        public bool GetWasLogin()
        {
            // false until SetWasLogin is called.
            return wasLogin;
        }

        /// <summary>
        //googlePlayゲームにログイン情報取得
        /// </summary>
        public void SetWasLogin( bool login )
        {
            wasLogin = login;
        }

        //----------temPlayCount----------//
        /// <summary>
        //ゲームプレイ回数一時保存
        /// </summary>
        public int GetTemPlayCount()
        {
            // Starts at 0 and is independent of playCount; nothing here copies one into the other.
            return temPlayCount;
        }

        //----------temPlayCount----------//
        /// <summary>
        //ゲームプレイ回数一時保存
        /// </summary>
        public void SetTemPlayCount( int count )
        {
            temPlayCount = count;
        }

        //---------isEndReview------------//
        /// <summary>
        //評価画面を最後まで見たか？
        /// </summary>
        public bool GetIsEndReview()
        {
            // Not set by the constructor, so false by default.
            return isEndReview;
        }

        /// <summary>
        //評価画面を最後まで見たか？
        /// </summary>
        public void SetIsEndReview( bool isEnd )
        {
            isEndReview = isEnd;
        }
        

        //---------countLaterPush-----------//
        /// <summary>
        //後でボタンを押してしまった回数
        /// </summary>
        public int GetCountLaterPush()
        {
            // 0 until set, and the setter overwrites rather than counting up.
            return countLaterPush;
        }

        /// <summary>
        //後でボタンを押してしまった回数:
        /// </summary>
        public void SetCountLaterPush( int count )
        {
            countLaterPush = count;
        }
        
        //---------lastTimeReview-----------//
        /// <summary>
        //評価画面で後でボタンを押してしまった最後の時間
        /// </summary>
        public DateTime GetLastTimeReview()
        {
            // Holds default(DateTime) until SetLastTimeReview is called.
            return lastTimeReview;
        }

        /// <summary>
        //評価画面で後でボタンを押下た時間
        /// </summary>
        public void SetLastTimeReview( DateTime time )
        {
            lastTimeReview = time;
        }
        
        //---------formerSceneName-----------//
        /// <summary>
        //一個前のシーン名
        /// </summary>
        public string GetFormerSceneName()
        {
            // Empty string until SetFormerSceneName is called.
            return formerSceneName;
        }

        /// <summary>
        //一個前のシーン名
        /// </summary>
        public void SetFormerSceneName( string name )
        {
            formerSceneName = name;
        }


        //-------------GooglePlayProgress------------//
        /// <summary>
        //GooglePlayの実績解除率
        /// </summary>
        public List<float> GetGooglePlayProgress()
        {
            // Null until SetGooglePlayProgress runs.
            return googlePlayProgress;
        }

        /// <summary>
        //GooglePlayの実績解除率をセット
        /// </summary>
        public void SetGooglePlayProgress( List<float> progress )
        {
            googlePlayProgress = progress;
        }
        
        //-------------------------------------//
        
        /// <summary>
        //バージョンアップしたかどうか
        /// </summary>
        public bool GetCanUpdata() 
        {
            // Starts false from the constructor.
            return canUpdata;
        }

        /// <summary>
        //バージョンアップしたかどうかをセット
        /// </summary>
        public void SetCanUpdata( bool updata )
        {
            canUpdata = updata;
        }
        
        //-----------------gameMode--------------//
        /// <summary>
        //ゲームモードを取り出す
        /// </summary>
        public string GetGameMode()
        {
            // Starts as "stage_standard".
            return gameMode;
        }

        /// <summary>
        //ゲームモードをセット
        /// </summary>
        public void SetGameMode( string mode )
        {
            gameMode = mode;
        }

        
        /// <summary>
        //ゲームモードが宝箱するモードかどうか
        /// </summary>
        public bool GetIsGameModeTreasure()
        {
            // Kept on its own and not derived from the gameMode string.
            return isGameModeTreasure;
        }

        /// <summary>
        //ゲームモードが宝箱するモードかをセット
        /// </summary>
        public void SetIsGameModeTreasure( bool isGameTreasure )
        {
            isGameModeTreasure = isGameTreasure;
        }

        
        /// <summary>
        //スキル誕生時に表示したキャラクターかどうかの判別
        /// </summary>
        public List<int> GetSkillOpenCharacter()
        {
            // Null until SetSkillOpenCharacter runs.
            return skillOpenCharacter;
        }

        /// <summary>
        //スキル誕生時に表示したキャラクター情報セット
        /// </summary>
        public void SetSkillOpenCharacter( List<int> openList )
        {
            skillOpenCharacter = openList;
        }
        
        /// <summary>
        //チュートリアルの最終番号
        /// </summary>
        public int GetTutorialNumbers()
        {
            // Reads tutorialNumbers, not the separate tutorialNumber field.
            return tutorialNumbers;
        }

        /// <summary>
        //チュートリアルの最終番号
        /// </summary>
        public void SetTutorialNumbers( int number )
        {
            tutorialNumbers = number;
        }
        
        /// <summary>
        //スキルを解放するチュートリアルの終了情報取得
        /// </summary>
        public bool GetEndSkillOpenTutorial()
        {
            return endSkillOpenTutrial;
        }

        /// <summary>
        //スキルを解放するチュートリアルの終了情報セット
        /// </summary>
        public void SetEndSkillOpenTutorial( bool isEnd )
        {
            endSkillOpenTutrial = isEnd;
        }
        
        
    }
}
