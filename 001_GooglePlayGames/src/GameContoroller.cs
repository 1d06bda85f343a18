/*
 * Runs one play session. Start loads saved data, reports any achievements already earned, reads
 * owned items, coins and the key count from Player, and places the camera. Each frame, Update
 * advances the distance score and, unless paused, moves the camera and updates the danger alert;
 * after the game it steps through the result tutorial and bonus screens. During play other
 * components call AddCoin, AddItem, UseKey and AddCharacter to change in-memory counters and
 * lists. The GameEnd coroutine then shows the results, writes those values back to Player, updates
 * best scores and the leaderboard, and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using EvvaRio;

public class GameContoroller : MonoBehaviour {
	/// <summary>
	/// Item ID treated as a key: AddItem keeps it out of the per-run item list, and its owned count
	/// is what UseKey and GetKeyNumber work on.
	/// </summary>
	public int keyID = 2101;					//鍵のID
	public float EndWaitTime = 1.0f;			//ゲーム終了時に待つ時間
	/// <summary>
	/// Counted in map spaces: AlertControl raises the alert when the player is within
	/// Common.spaceSize * alertDistance of the debt line on Z.
	/// </summary>
	public int alertDistance = 4;				//マップ何枚前で警報がなるか
	public Vector3 cameraInitPos;				//カメラの初期位置
	public Vector3 cameraInitRot;				//カメラの初期回転
	/// <summary>
	/// The camera's X is clamped to cameraInitPos.x plus these limits, but the player's own X is
	/// compared with the raw limits before its sideways movement counts toward the camera.
	/// </summary>
	public float cameraPosLimitRight = 1.0f;	//カメラの右端
	public float cameraPosLimitLeft = -2.0f;	//カメラの左端
	/// <summary>
	/// Threshold on cameraAmountMovementZ: until the accumulated forward lead reaches this, the
	/// camera only drifts with the debt line and does not catch up with the player.
	/// </summary>
	public float moveStart = 0.5f;				//カメラが進み始める速度
	public Transform titleCanvas;				//タイトル画面オブジェクト
	public Transform gameCanvas;				//ゲーム中の画面
	public Transform pauseCanvas;				//ポーズ画面
	public Transform gameOverCanvas;			//ゲーオーバー画面
	public Transform playerObject;				//プレイヤーのオブジェクト
	public Transform debtLine;					//死の壁オブジェクト
	public GameObject resultObjects;			//リザルト表示オブジェクトの親
	public GameObject alert;					//警戒色にするオブジェクト
	public RenderView render;					//リザルト表示オブジェクト
	public Text scoreTextMesh;					//スコア表示オブジェクト
	public Text coinTextMesh;					//コイン表示オブジェクト
	public GameObject bord;						//スコアボードオブジェクト

	//宝箱
	public Text scoreTextTre;	//スコア
	public Text itemScoreTre;	//アイテム得点
	public Text coinTextTre;	//コイン
	public GameObject bordTre;	//スコアボードオブジェクト

	public GameObject FlagLocator;		//距離を表すオブジェクト
	public GameObject ItemGroupLocator;	//アイテムを表すオブジェクト
	public GameObject CoinLocator;		//コインを表すオブジェクト

	public EmotionController emotion;	//リアクションを表示するオブジェクト
	public GameObject pause;			//ポーズ画面
	/// <summary>
	/// In treasure mode, an item whose category differs from playerCategoryID adds Rarity *
	/// pointRate to score, so rarity 3 adds 15 at the default rate.
	/// </summary>
	public int pointRate = 5;			//1レア度アイテムにつき5点
	public  GameObject bonusCoin;		//獲得コインの計算
	public TutorialController tutorial;	//チュトリアルコントローラー
	public GameObject menuTutorial;		//メニューアイコン
	public GameObject tutorialResult;	//チュートリアルリザルト
	public Image unitIcon;				//ゲームモード有効アイコン
	public Sprite treasureIcon;			//宝箱アイコン
	public Sprite standerdIcon;			//スタンダードアイコン
	public int playerCategoryID = 1;	//プレイヤーのカテゴリーID
	public GameObject scoreBonusEffect;	//スコアのリザルト時にボーナスをもらうための演出

	private Camera mainCamera;				//メインカメラ
	/// <summary>
	/// Starts at the zero vector, so the first CameraMove frame measures the player's X against 0.
	/// </summary>
	private Vector3 temPlayerPos;			//一フレーム前のプレイヤー位置（カメラスクロール用）
	private Transform cameraObject;			//カメラ
	private int acquisitionCoin;			//獲得したコイン
	private int wholeCoin;					//全コイン
	private int score;						//スコア
	/// <summary>
	/// acquisitionItemList and acquisitionNumber are parallel: the count for acquisitionItemList[i]
	/// is acquisitionNumber[i], and AddItem always appends to both together.
	/// </summary>
	private List<int> acquisitionItemList = new List<int>();	//アイテム一覧
	private List<int> acquisitionNumber = new List<int>();		//アイテムの取得数
	/// <summary>
	/// Holds one entry per distinct non-key item gained this run; getItemCount counts every pickup,
	/// duplicates included.
	/// </summary>
	private List<GetItems> getItemList = new List<GetItems>();				//獲得したアイテム
	private List<int> characterIDs = new List<int>();						//入手したキャラクター
	/// <summary>
	/// Meaningful only while isGetedKey is true; otherwise it stays 0 and GetKeyNumber returns 0
	/// instead of reading it.
	/// </summary>
	private int keyIdIndex;					//アイテム一覧の鍵のインデックス
	private int getItemCount;				//獲得したアイテムの総数
	private float cameraAmountMovement;		//カメラのY方向の移動量
	private float cameraAmountMovementZ;	//Z方向の移動量
	private bool isGetedKey;				//鍵を持っているか
	private DeadLineController deadLineController;	//死の壁
	private GameCharacter playerController;			//プレイヤーのキャラクター
	/// <summary>
	/// Zero means no baseline yet; CameraMove sets it the first time the player rises above 35% of
	/// the screen height.
	/// </summary>
	private float standardDistance;					//カメラ移動の基準値
	private AchieveController achieveController;	//実績更新用の機能を使用
	private BonusCoinCalc bonusCoinCalc = new BonusCoinCalc();	//ボーナスコイン計算式
	private bool isGameEnd;			//ゲームが終わるか
	private bool isPause = false;	//ポーズ中か
	private bool isNewRecord;		//リザルト画面で報告するか
	/// <summary>
	/// Set on the frame a pause ends; the player is reactivated at the start of the next Update.
	/// </summary>
	private bool isReleasePause;	//ポーズ解除する
	/// <summary>
	/// While true, the first tap release during a pause only clears this flag, so resuming takes a
	/// second tap.
	/// </summary>
	private bool isPreparation;		//ポーズ時にゲームを立ち上げたか
	private int itemGetScore;		//アイテムのリザルト画面で見せる得点

	private bool isStart;	//ゲームが始まった
	private bool isResulTutorial;		//チュートリアルやっているか
	public float tutorialTime = 3.0f;	//チュートリアルの時間制限
	private float tutorialTimeCount;	//経過時間
	/// <summary>
	/// True when a score-bonus reward is waiting to be shown after the game; see the end of GameEnd
	/// and the timer in Update.
	/// </summary>
	private bool isScoreBonusSkill;		//スコアボーナスのスキルを持っているか

	// Use this for initialization
	void Start () {
		//データ読み込み
		GameData.GetInstance().Load();

		//実績
		if(Player.GetPlayer().GetCanAchieve()
			&& AchievementsManager.GetInstance().IsAuthrized()){
			// Achievements and the released flags are matched by index; a flag already true skips
			// the check, and a completed achievement is sent only once.
			List<Achieve> achieves = Achieve.GetAchieve();
			List<bool> achieveWasReleaseds = Player.GetPlayer().GetWasRelease();
			int ii = 0;
			Debug.Log("release count " + achieveWasReleaseds.Count);
			foreach (Achieve achieve in achieves){
				// Grows the flag list by one false entry whenever there are more achievements than
				// stored flags, so the index below is always valid.
				if(ii == achieveWasReleaseds.Count) achieveWasReleaseds.Add(false);
				if(!achieveWasReleaseds[ii]){
					float current = AchieveController.GetAchieveController().CheckAchieve(achieve, 0);
					if(current >= 100.0f){
						achieveWasReleaseds[ii] = true;
						AchievementsManager.GetInstance().SendAchievement(achieve.GooglePlayID, 100.0f);
					}
				}
				ii++;
			}
			// Clears the flag, so this catch-up check does not run again until Player sets it.
			Player.GetPlayer().SetCanAchieve(false);
		} 
		// Sign-in is attempted only when not already authorized, and then only on the first play
		// or when a login was recorded earlier.
		if(!AchievementsManager.GetInstance().IsAuthrized()){
			if(Player.GetPlayer().GetPlayCount() == 0  || Player.GetPlayer().GetWasLogin()){
				AchievementsManager.GetInstance().Authenticate();
				Player.GetPlayer().SetWasLogin(true);
			}
		}

		if (Player.GetPlayer ().GetTutorialNumbers () == 2) {
			menuTutorial.SetActive (true);
		}

		//初期化
		Player.GetPlayer().SetIsNewRecord(false);
		resultObjects.SetActive(false);
		acquisitionItemList = new List<int>();
		// The working item lists come from Player; AddItem changes them, and GameEnd and ItemSave
		// hand them back to Player.
		acquisitionItemList = Player.GetPlayer().GetAcquisitionItem();
		acquisitionNumber = new List<int>();
		acquisitionNumber = Player.GetPlayer().GetAcquisitionNumber();
		getItemList = new List<GetItems>();
		characterIDs = new List<int> ();
		GameObject Cam = GameObject.Find("CameraController");	//カメラを探す
		cameraObject = Cam.transform;							//カメラオブジェクト
		mainCamera = Cam.GetComponentInChildren<Camera> ();		//カメラ
		cameraObject.position = cameraInitPos;					//元の位置に
		cameraObject.transform.eulerAngles = cameraInitRot;		//元の方向に
		wholeCoin = Player.GetPlayer().GetCoin();	//持っているコインを見る
		acquisitionCoin = 0;						//初期化
		playerController = playerObject.GetComponent<GameCharacter>();	//プレイヤーのキャラクターコントローラー
		// Finds the first key entry; if none is owned, isGetedKey stays false and the key display
		// shows 0.
		for(int ii = 0; ii < acquisitionItemList.Count; ii++){			//持っているアイテムの中
			if(acquisitionItemList[ii] == keyID) {						//鍵を探す
				keyIdIndex = ii;										//インデックス代入
				isGetedKey = true;										//持っている
				break;
			}
		}

		//死の壁コントローラーを探す
		debtLine = GameObject.Find("DebtLine").transform;
		deadLineController = debtLine.GetComponent<DeadLineController>();

		//鍵の数を表示する
		KeyViewController KVcon = GameObject.Find("KeyText").GetComponent<KeyViewController>();
		if(isGetedKey){
			KVcon.SetText(acquisitionNumber[keyIdIndex].ToString());
		}else{
			KVcon.SetText(0.ToString());
		}

		//ゲーム始まるとき音鳴らない問題対策
		gameObject.GetComponent<AudioSource> ().volume = Player.GetPlayer ().GetSoundVolume ();

		// Looked up before bonusCoin is deactivated two lines down, because GetComponentInChildren
		// without arguments skips components on inactive objects.
		bonusCoinCalc = bonusCoin.GetComponentInChildren<BonusCoinCalc> ();	//ボーナスコインの計算をする

		pause.SetActive(false);
		bonusCoin.SetActive (false);

		// Tutorial stage 3 in classic mode shows its tutorial at load; GameStart skips stage 3 so
		// it is not shown twice.
		if (Player.GetPlayer ().GetGameMode () == Common.gameModeClassic && Player.GetPlayer ().GetTutorialNumbers () == 3) {
			tutorial.SetIsViewTutorial(true);
		}

		unitIcon.gameObject.SetActive (false);

		if (scoreBonusEffect != null) {
			scoreBonusEffect.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		//スコア計算
		if(!Player.GetPlayer ().GetIsGameModeTreasure ())ScoreCount();

		// Shared tap gate for the result tutorial and the character-get screen. A tap counts only
		// after tutorialTime seconds. During play it reactivates the player. After the game it
		// first shows any pending score-bonus effect, and on a later tap opens the bonus coin
		// panel and clears the character-get flag.
		if (Player.GetPlayer ().GetIsGetCharacter () || isResulTutorial) {
			tutorialTimeCount += Time.deltaTime;
			if (Input.GetMouseButtonDown (0) && tutorialTimeCount >= tutorialTime) {
				tutorialResult.SetActive (false);
				if(!isGameEnd){
					playerController.SetIsActive (true);
				}else if(isScoreBonusSkill && bonusCoinCalc.IsGetBonusCoin(score)){
					if (scoreBonusEffect != null){
						scoreBonusEffect.SetActive (true);
						isScoreBonusSkill = false;
					}
				}else if(bonusCoin != null){
					scoreBonusEffect.SetActive (false);
					bonusCoin.SetActive (true);
					bonusCoin.GetComponentInChildren<BonusCoinCalc>().BonusCoin(score);
					tutorialTimeCount = 0;
					Player.GetPlayer ().SetIsGetCharacter (false);
				}
				isResulTutorial = false;
			}
		}

		// Score-bonus delay: with the skill pending, the effect appears once tutorialTimeCount
		// reaches bonusCoinCalc.delayTime. Setting the character-get flag then sends the next tap
		// through the gate above. For example, with a 2 s delay the effect shows at 2 s, and a tap
		// at 3 s or later opens the bonus coins because the skill flag is now false.
		if (!Player.GetPlayer ().GetIsGetCharacter () && isScoreBonusSkill) {
			tutorialTimeCount += Time.deltaTime;
			if (bonusCoinCalc.delayTime <= tutorialTimeCount) {
				scoreBonusEffect.SetActive (true);
				isScoreBonusSkill = false;
				Player.GetPlayer ().SetIsGetCharacter (true);
			}
		}

		if (isReleasePause) {
			playerController.SetIsActive (true);
			isReleasePause = false;
		}
		// Resuming needs a mouse-button release; restoring the animator speed undoes the freeze
		// applied in Pause.
		if (isPause) {
			if(Input.GetMouseButtonUp(0)){
				//一時停止中にアプリ起動で再開時は、一度ダブルタップが必要
				if (!isPreparation) {
					playerObject.GetComponentInChildren<Animator> ().speed = 1.0f;
					pause.SetActive (false);
					isPause = false;
					isReleasePause = true;
				} else {
					isPreparation = false;
				}
			}
		} else {
			//カメラ移動
			CameraMove ();
			AlertControl ();
		}

	}

	//カメラ移動
	public void CameraMove(){
		// The camera moves only while the player is active, so it holds still before GameStart,
		// during pauses and after the player stops.
		if (cameraObject && playerController.GetIsActive()) {							//カメラが取れたら
			Vector3 screenPoint = mainCamera.WorldToScreenPoint (playerObject.position);	//プレイヤーをスクリーン座標で取得
			// Drifts forward at half the debt line's current speed, scaled by frame time.
			cameraObject.position += new Vector3 (0, 0, deadLineController.GetNowSpeed () / 2 * Time.deltaTime); //カメラを前進
			float lineDistance = playerObject.position.z - cameraObject.position.z;			//差
			//プレイヤーが画面の高さの35%より上に行ったら
			if (Screen.height * 0.35f <= screenPoint.y) {									
				if (standardDistance == 0) standardDistance = lineDistance;					//基準がなければ設定
				cameraAmountMovementZ += lineDistance - standardDistance;
				//上にいって沈んだら
			}if(standardDistance > lineDistance){											
				cameraAmountMovementZ = 0;
			}
			// Only sideways player movement strictly inside the limits adds to the pending camera
			// shift.
			if (playerObject.position.x > cameraPosLimitLeft) {						//プレイヤーのX方向の移動がカメラの可動域内
				if (playerObject.position.x < cameraPosLimitRight) {
					cameraAmountMovement += playerObject.position.x - temPlayerPos.x;	//移動量を計算
				}
			}
			// When the camera is past either edge, it is snapped back to that edge and the pending
			// shift is dropped.
			if (cameraObject.position.x > cameraPosLimitRight + cameraInitPos.x) {	//すでに可動域の右を超えていたら
				cameraAmountMovement = 0;											//それ以上移動できないようにリセット
				cameraObject.position = new Vector3 (cameraPosLimitRight + cameraInitPos.x, cameraObject.position.y,
					cameraObject.position.z);
			} else if (cameraObject.position.x < cameraPosLimitLeft + cameraInitPos.x) {	//左を超えていたら
				cameraAmountMovement = 0;
				cameraObject.position = new Vector3(cameraPosLimitLeft + cameraInitPos.x, cameraObject.position.y,
					cameraObject.position.z);
			}
			// Eases toward the target: each frame moves 2 * deltaTime of what remains. A pending
			// 1.0 at 60 fps moves about 0.033, leaving about 0.967.
			float moveX = cameraAmountMovement* (Time.deltaTime * 2);			//カメラ移動量を管理
			float moveZ = 0;
			// After the lead reaches moveStart, the camera also advances at half the player's
			// speed.
			if (cameraAmountMovementZ >= moveStart) {
				moveZ = playerObject.GetComponent<GameCharacter> ().speed * Time.deltaTime * 0.5f;
			}
			cameraAmountMovement -= moveX;	//残っている移動量を減らす
			cameraObject.position += new Vector3(moveX ,0, moveZ);	//カメラ移動
			temPlayerPos = playerObject.position;				//現在のキャラクターの位置を一フレーム前として記憶
		}
	}

	//道のりスコアを計算する
	public void ScoreCount(){
		int mapCount = 0;
		// The cast truncates, so z = 10.7 with a space size of 2 gives 5 spaces.
		mapCount = (int)(playerObject.position.z / Common.spaceSize);		//プレイヤーの0から始点で何マス進んだか

		if (mapCount > Common.maxScore) {									//マスの移動回数が	MAXの時
			mapCount = Common.maxScore;
		}

		// The score only rises, so stepping back never lowers it.
		if (mapCount > score) {												//移動した方角が前進　だったら　(Z方向に動いた時
				score = mapCount;												//スコアに代入
		}
	}

	//コインが加算された場合(return: 加算した値)
	public int AddCoin(int coin){

		//倍率
		float rate = 1.0f;

		//スタンダードだったら倍率計算
		if(Player.GetPlayer().GetGameMode () == Common.gameModeStanderd){
			// Standard mode only. The skill rate counts once score reaches its condition and the
			// rate is positive; otherwise it is 0. The item rate is added when non-negative, and a
			// total of 0 becomes 1. With skill rate 2 at condition 50, a coin worth 3 gives 3 at
			// score 30 and 6 at score 60.
			if (score >= playerController.GetSkill ().CoinRateConditions 
				&& playerController.GetSkill ().CoinRate > 0) {
				rate = playerController.GetSkill ().CoinRate;
			} else {
				rate = 0;
			}
			rate += playerController.GetItemStatus().CoinRate >= 0 ? playerController.GetItemStatus().CoinRate : 0;
			if(rate == 0)	rate = 1;
		}

		// Other modes keep rate 1.
		float value = coin * rate;

		// A coin worth 1 or more is added to the totals, and the scaled value is returned. In
		// treasure mode the raw coin count also adds to score.
		if (coin >= 1) {
			// Truncated after scaling: a coin of 3 at rate 1.5 gives 4.5, so 4 is added.
			acquisitionCoin += (int)value;											//加算
			wholeCoin += (int)value;												//加算
			if (Player.GetPlayer ().GetIsGameModeTreasure ()) score += coin;	//宝箱アイテム化
		}

		return (int)value;
	}

	//ゲーム終了時(コルーチン)
	public IEnumerator GameEnd(){
		if(AchievementsManager.GetInstance().IsAuthrized()){
			Player.GetPlayer().SetWasLogin(true);
		}
		// Switches Update's tap gate from reactivating the player to the post-game branches.
		isGameEnd = true;
		bool isNewScore = false;		//新記録か
		int bestScore = 0;				//ベストスコア
		//宝箱
		if (Player.GetPlayer ().GetIsGameModeTreasure ()) {
			//スタンダード
			bestScore = Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd ? Player.GetPlayer().GetTreasureBestStandard() : Player.GetPlayer().GetTreasureBest();
		} else {
			// The best score is looked up for the same combination of treasure or normal play and
			// standard or classic mode, and only a strictly higher score is a new record.
			bestScore = Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd ? Player.GetPlayer().GetPersonalBestStandard() : Player.GetPlayer().GetPersonalBast();
		}
		if (bestScore < score) {			//ベスト更新
			isNewScore = true;
			isNewRecord = true;
		}

		resultObjects.SetActive(true);	//リザルト表示
		SwitchIcon[] icons = resultObjects.GetComponentsInChildren<SwitchIcon> ();
		foreach (SwitchIcon icon in icons) {
			icon.SwitchIconSprite ();
		}
		render.gameObject.SetActive (false);
		scoreTextMesh.text = score.ToString();
		coinTextMesh.text = acquisitionCoin.ToString();

		//シェア
		GameObject.Find ("NewRecord").GetComponentInChildren<ShareNewRecord> ().SetIsNewRecord (isNewScore);

		//スコア計算
		int coinScore =  ScoreCalc.GetScoreCalc().CoinScore(acquisitionCoin);	//コインの得点
		int stepsScore = ScoreCalc.GetScoreCalc().StepsScore(score);			//スコアの得点
		// The item score uses the number of distinct items gained, not getItemCount.
		int itemScore = ScoreCalc.GetScoreCalc().ItemScore(getItemList.Count);				//アイテムの得点
		itemGetScore = itemScore;
		FlagLocator.GetComponentInChildren<Evaluation>().SetEvaluationObjects(stepsScore);
		ItemGroupLocator.GetComponentInChildren<Evaluation>().SetEvaluationObjects(itemScore);
		CoinLocator.GetComponentInChildren<Evaluation>().SetEvaluationObjects(coinScore);

		emotion.SetisNewRecord (isNewScore);
		resultObjects.GetComponentInChildren<ShareItemsController> ().SetItems (getItemList, characterIDs);


		// WaitForSeconds uses scaled time, so the result reveal waits EndWaitTime in game time.
		yield return new WaitForSeconds(EndWaitTime);			//待つ

		emotion.SetEmotion (coinScore, stepsScore, itemScore);	//感情付与
		render.SetRendreTextre();								//テクスチャ反映

		yield return new WaitForFixedUpdate();

		gameOverCanvas.gameObject.SetActive(true);
		gameOverCanvas.gameObject.GetComponentInChildren<AcquisitionList> ().SetItems (getItemList);
		gameCanvas.gameObject.SetActive(false);
		List<RecordItem> recordItem = new List<RecordItem>();
		recordItem = RecordItem.GetRecordItemDataList();
		RecordItem lastGetItem = new RecordItem();
		foreach (RecordItem ri in recordItem){
			// A record item is given once, on the run whose play count reaches it. lastGetItem ends
			// up as the matching entry, or an empty record if none match.
			if(ri.Acquisition == Player.GetPlayer().GetPlayCount() + 1){
				AddItem (ri.ItemID, true);
				lastGetItem = ri;
			}
		}
		// Tutorial stage 1 shows the result tutorial; isResulTutorial also holds back the bonus
		// coin panel below until the gate in Update lets it through.
		if (Player.GetPlayer().GetTutorialNumbers() == 1) {
			tutorialResult.SetActive (true);
			isResulTutorial = true;
		}
		GameObject.Find ("RecordOpen").GetComponent<OpenCharacterEffect>().SetData(lastGetItem.ID);

		//New判定
		List<int> newItemsID = new List<int>();
		newItemsID = Player.GetPlayer ().GetnewItemsID();
		// Items first owned during this run are added to Player's new-item IDs.
		for(int ii = 0; ii < getItemList.Count; ii++){
			if (getItemList [ii].isFirstGet)	newItemsID.Add (getItemList [ii].itemID);
		}
		Player.GetPlayer ().SetnewItemsID (newItemsID);

		//PlayerPrefsに保存
		Player.GetPlayer().SetPlayCount(Player.GetPlayer().GetPlayCount() + 1);	//プレイ回数増加
		Player.GetPlayer().SetCoin(wholeCoin);									//コイン
		Player.GetPlayer().SetAcquisitionItem(acquisitionItemList);				//アイテム
		Player.GetPlayer().SetAcquisitionNumber(acquisitionNumber);				//アイテムの品数
		Player.GetPlayer().SetScore(score);										//スコア
		Player.GetPlayer().SetTotalScore(Player.GetPlayer().GetTotalScore() + score);	//総得点加算
		Player.GetPlayer().SetTotalCoin(Player.GetPlayer().GetTotalCoin() + acquisitionCoin);	//総コイン加算
		Player.GetPlayer().SetItemGetCount(getItemCount);
		Player.GetPlayer().SetTemPlayCount(Player.GetPlayer().GetTemPlayCount() + 1);
		//ベストスコア更新なら保存
		if(isNewScore){
			if (Player.GetPlayer ().GetIsGameModeTreasure ()) {
				if (Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
					Player.GetPlayer().SetTreasureBestStandard(score);
				} else if(Player.GetPlayer ().GetGameMode () == Common.gameModeClassic) {
					Player.GetPlayer().SetTreasureBest(score);
				} else {
					//値が設定されていません
					Debug.LogError("Invalid value has been set.");
				}
			} else {
				if (Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
					Player.GetPlayer().SetPersonalBestStandard(score);
				} else if(Player.GetPlayer ().GetGameMode () == Common.gameModeClassic) {
					Player.GetPlayer().SetPersonalBast(score);
				} else {
					//値が設定されていません
					Debug.LogError("Invalid value has been set.");
				}
			}
			Player.GetPlayer().SetIsNewRecord(true);
		}

		// The leaderboard follows the same mode combination; an empty ID skips the score
		// submission.
		string leaderBordID = string.Empty;

		//宝箱
		if (Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
			//スタンダード
			if (Player.GetPlayer ().GetIsGameModeTreasure ()) {
				leaderBordID = Common.googlePlayGameStandardTresureRankingID;
			} else {
				leaderBordID = Common.googlePlayGameStandardRankingID;
			}
		} else {
			if (Player.GetPlayer ().GetIsGameModeTreasure ()) {
				leaderBordID = Common.googlePlayGameTresureRankingID;
			} else {
				leaderBordID = Common.googlePlayGameRankingID;
			}
		}

		//IDがあったらリーダーボード更新
		if (leaderBordID != null && leaderBordID != string.Empty) {
			AchievementsManager.GetInstance ().SendScore (leaderBordID, score);
		}
		//ゲームデータに保存
		GameData.GetInstance().Save();

		// A score-bonus reward is pending only in standard mode, with a positive skill rate and a
		// score that qualifies for bonus coins.
		isScoreBonusSkill = playerController.GetSkill ().ScoreBonusRate > 0
			&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd
			&& bonusCoinCalc.IsGetBonusCoin (score);

		//ボーナスコイン計算
		if (Player.GetPlayer ().GetPlayCount () != 0 && !Player.GetPlayer ().GetIsGetCharacter () && !isScoreBonusSkill && !isResulTutorial) {
			bonusCoin.SetActive (true);
			bonusCoinCalc.BonusCoin (score);
		} else {
			bonusCoin.SetActive (false);
		}

		//レンダー表示を有効にする
		render.gameObject.SetActive (true);
	}

	//アイテムゲット(isGaming : ゲームプレイ中の入手か)
	public void AddItem(int itemId, bool isGaming = true){				//引数…取得したアイテムのID
		// During play, non-key items increase getItemCount and are added once per ID to
		// getItemList. isFirstGet is computed before the ID is appended to the owned list below,
		// so it reflects whether the item was owned before this pickup.
		if (isGaming && itemId != keyID) {				//ゲームプレイ中なら、入手できるアイテムが鍵以外
			getItemCount++;								//ランダムボックスで獲得したアイテムの個数
			bool isFirst = true;
			foreach (GetItems item in getItemList) {
				if (item.itemID == itemId) {
					isFirst = false;
					break;
				}
			}
			if(isFirst){
				GetItems getItem = new GetItems();
				getItem.itemID = itemId;
				getItem.isFirstGet = !acquisitionItemList.Contains (itemId) ? true : false;
				getItemList.Add(getItem);				//入手リストに加える
			}
		}
		// A new ID is appended with count 1; for the key, its index is the list length before the
		// append, which is the position it takes.
		if(!acquisitionItemList.Contains(itemId)){						//持ちアイテム一覧に新しく取得したアイテムがなかったら
			if(itemId == keyID){										//取得アイテムが鍵だったら
				keyIdIndex = acquisitionNumber.Count;					//鍵のインデックス
			}
			acquisitionItemList.Add(itemId);							//持ちアイテムリストに加える
			acquisitionNumber.Add(1);									//持ち数に一個だけ追加
		}else{															//持っていたら
			int ii = acquisitionItemList.IndexOf(itemId);				//持っているアイテムのインデックスを取得
			acquisitionNumber[ii]++;									//持ち数に取得したアイテムを加える
			// Existing counts are capped at Common.maxItems.
			if(acquisitionNumber[ii] >= Common.maxItems){					//最大値を超えたら
				acquisitionNumber[ii] = Common.maxItems;
			}
		}

		//アイテムが鍵だった時のみ鍵の数を表示
		if (itemId == keyID) {
			isGetedKey = true;												//鍵を持っている
			KeyViewController KVcon = GameObject.Find("KeyText").GetComponent<KeyViewController>();	//鍵の数を表示するオブジェクトを探す
			KVcon.SetText(acquisitionNumber[keyIdIndex].ToString());	//鍵の数を表示する
		} else if (Player.GetPlayer ().GetIsGameModeTreasure ()) {
			if(Item.GetItem(itemId).CategoryID != playerCategoryID)score += Item.GetItem (itemId).Rarity * pointRate;	
		}
	}

	//キャラクターを追加する(入手時)
	public void AddCharacter(int id){
		// Duplicates are kept; GameEnd passes the list to the share display.
		characterIDs.Add (id);
	}

	//鍵を１つ使う
	public void UseKey(){
		// Decrements the key entry found at Start or created in AddItem, counts one opened chest
		// in Player, and refreshes the display.
		acquisitionNumber[keyIdIndex]--;	//鍵を１つ減らす
		Player.GetPlayer().SetOpenChestCount(Player.GetPlayer().GetOpneChestCoutn() + 1);
		KeyViewController KVcon = GameObject.Find("KeyText").GetComponent<KeyViewController>();
		KVcon.SetText(acquisitionNumber[keyIdIndex].ToString());	//鍵の数を表示する
	}

	//全コインを飛ばす
	public int GetWholeCoin(){
		return wholeCoin;
	}

	//取得したコインを飛ばす
	public int GetAcquisitionCoin(){
		return acquisitionCoin;
	}

	//スコアを飛ばす
	public int GetScore(){
		return score;
	}

	//鍵の数を教える
	public int GetKeyNumber(){
		// Returns 0 when no key entry exists, so keyIdIndex is read only when it is valid.
		if(isGetedKey){
			return acquisitionNumber[keyIdIndex];
		}else{
			return 0;
		}
	}

	//コインを読み込む(宝箱イベントを発行した際）
	public void LoadCoin(){
		// Replaces the running total with the stored value; acquisitionCoin is not changed.
		wholeCoin = Player.GetPlayer().GetCoin();	//持っているコインを見る
	}


	//ゲームスタート時（タップした時）
	public void GameStart(){
		isStart = true;
		// Stage 3 was handled in Start, so only other tutorial stages take over here; otherwise
		// the player starts moving at once.
		if (tutorial.GetIsTutorial () && Player.GetPlayer().GetTutorialNumbers() != 3) {
			tutorial.SetIsViewTutorial (true);
		} else {
			playerController.SetIsActive (true);
		}
		unitIcon.gameObject.SetActive (true);
		unitIcon.sprite = Player.GetPlayer ().GetIsGameModeTreasure () ? treasureIcon : standerdIcon;
	}

	//ポーズ
	void OnApplicationPause(bool pauseStatus) {
		// Unity passes false when the app resumes, so resuming pauses play until a tap; the null
		// check covers calls before Start has run.
		if (!pauseStatus && playerController != null) {
			Pause ();
		}
	}

	//ポーズ
	public void Pause(){
		// Has no effect unless the player is active, which keeps it from pausing before start or
		// after the game ends.
		if (playerController.GetIsActive ()) {
			playerObject.GetComponentInChildren<Animator> ().speed = 0.0f;
			playerController.SetIsActive (false);
			pause.SetActive (true);
			isPause = true;
		}
	}

	//ポーズかどうか伝える
	public bool GetIsPause(){
		return isPause;
	}

	//新記録伝える
	public bool GetIsNewRecord(){
		return isNewRecord;
	}

	//アイテムのスコアを伝える
	public int GetItemGetScore(){
		return itemGetScore;
	}

	/// <summary>
	/// When set to true, resuming from the pause needs an extra tap release; see Update.
	/// </summary>
	public void SetIsPreparation(bool isFlag){
		isPreparation = isFlag;
	}

	//アイテム保存（キャラ入手ガチャ対策
	public void ItemSave(){
		Player.GetPlayer().SetAcquisitionItem(acquisitionItemList);				//アイテム
		Player.GetPlayer().SetAcquisitionNumber(acquisitionNumber);	
		GameData.GetInstance().Save();
	}

	//ゲームが始まったか教える
	public bool GetIsStart(){
		return isStart;
	}

	//警戒色に設定するかどうか
	private void AlertControl(){
		// For example, with a space size of 2 and alertDistance 4, the alert and the near sound
		// start within 8 units of the debt line and stop beyond that or when the player is
		// inactive.
		if (playerController.GetIsActive ()) {
			float distance = playerObject.position.z - debtLine.position.z;
			if (distance <= Common.spaceSize * alertDistance) {
				if (alert != null) {
					alert.GetComponent<Danger> ().SetIsAlert (true);
				}
				deadLineController.PlayNearSE ();
			} else {
				if (alert != null) {
					alert.GetComponent<Danger> ().SetIsAlert (false);
				}
				deadLineController.StopNeatSE ();
			}
		} else {
			deadLineController.StopNeatSE ();
		}
	}

	//デッドラインを止めた時用
	public void DeadLineStopReset(){
		deadLineController.ResetInstantItem ();
	}
}
