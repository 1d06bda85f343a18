/*
 * A score text with three roles chosen by flags: personal best, previous score, or live score. The
 * live role reads GameContoroller every frame while play is running. In treasure mode it spawns a
 * "+N" popup when the score rises. Each time the score passes another referenceScore points, it
 * plays an animation and spawns effects. ScoreChange writes the text and records previousScore,
 * which the popup difference depends on.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;
using System.Collections.Generic;

/* スコア反映の場所 */
public class ScoreViewController : MonoBehaviour
{
	public bool isPersonalBastView;	//	ﾍﾞｽﾄｽｺｱへの反映はするか
	public bool isTreasure;
	public bool isPreviousScore;	//	1プレイ終了時に呼ばれるか
	public int effectsInterval;		//	ﾀｰﾝint数間隔でｴﾌｪｪｪｪｪｪｸﾄを表示
	public List<GameObject> effects;//	ｴﾌｪｪｪｪｪｪｸﾄを打つ間隔ごとに呼ばれるｴﾌｪｪｪｪｪｪｸﾄ
	public GameObject treasureEffect;
	
	private int score;
	private int previousScore;
	private RectTransform viewScore;
	private GameContoroller gameController;
	private Text number;
	private Animation anima;
	private bool canEffect;
	private int beforeScore;

	public int referenceScore = 50;

	void Start ()
	{
		GameData.GetInstance ().Load ();		//	データ読み込み
		number = GetComponent<Text> ();			//	コンポーネントを取得

		/* スコアが出ていないパネルの場合 */
		if (!isPreviousScore && !isPersonalBastView) {
			gameController = GameObject.Find ("GameController").GetComponent<GameContoroller> ();
			anima = GetComponent<Animation> ();
		}

		/* ﾍﾞｽﾄｽｺｱの表示なら */
		if (isPersonalBastView) {
			//	スタンダードとクラシックの判定。trueならスタンダードだったらTreasureScore、クラシックならEscapeの値を用いる
			if(EvvaRio.Player.GetPlayer().GetGameMode() == Common.gameModeStanderd) {
				score = isTreasure? EvvaRio.Player.GetPlayer().GetTreasureBestStandard() : EvvaRio.Player.GetPlayer().GetPersonalBestStandard();
			} else {
				score = isTreasure? EvvaRio.Player.GetPlayer().GetTreasureBest() : EvvaRio.Player.GetPlayer().GetPersonalBast();
			}
			ScoreChange ();
		} else if (isPreviousScore) {  	//   前回スコアの表示なら
			score = EvvaRio.Player.GetPlayer ().GetScore ();  //  一つ前のスコアを取得する
			ScoreChange ();
		}
	}

	/* 更新処理 */
	void Update ()
	{

		/* プレイ中のスコア表示の場合 */
		if (!isPreviousScore && !isPersonalBastView) {
			/* プレイ状態ならスコア参照 */
			if (gameController.GetIsStart ()) {
				score = gameController.GetScore ();
			}

			/* スコアの反映 */
			if (score > previousScore && EvvaRio.Player.GetPlayer ().GetIsGameModeTreasure () && treasureEffect != null) {
				/* エフェクトの生成 */
				GameObject treasureScoreEffect = Instantiate (treasureEffect);
				treasureScoreEffect.transform.SetParent (transform);
				treasureScoreEffect.transform.position = transform.position;
				treasureScoreEffect.transform.localScale = Vector3.one;

				/* 追加ｽｺｱを変更 */
				Text addScoreText = treasureScoreEffect.GetComponent<Text> ();
				if (addScoreText != null) {
					addScoreText.text = "+" + (score - previousScore).ToString ();		//	超過分のみが必要なので、現状値から一つ前の値を引く
				}
			}

			/* スコアの反映 */
			if (score == 0 && !gameController.GetIsStart ()) {
				number.text = string.Empty;					//	空にする
			} else if (gameController.GetIsStart ()) {
				ScoreChange ();
			}

			/* ﾀｰﾝ間隔でｴﾌｪｪｪｸﾄを出現させる */
			if (score != 0 && score - beforeScore >= referenceScore) {
				/* エフェクトを出すかの判定 */
				if (canEffect) {
					// beforeScore moves one step, not up to the current score.
					beforeScore += referenceScore;					
					canEffect = false;
					/* アニメーションさせる場合 */
					if (anima.clip != null) {
						anima.Play ();					//	アニメーションをさせる
					}
					/* エフェクト表示できるなら */
					if (effects != null) {
						foreach (GameObject effect in effects) {   //	ある分だけ表示させる
							GameObject scoreEffect = Instantiate (effect);	//	エフェクトを表示
							scoreEffect.transform.SetParent (transform);    //	ここが親プロセスから分かれてる
							scoreEffect.transform.position = transform.position;
						}
					}
				}
			} else {
				canEffect = true;
			}
		}
	}

	/* スコアの反映 */
	private void ScoreChange ()
	{
		// Keeps the text and previousScore in step, so the popup difference starts from the last
		// value shown.
		number.text = score.ToString ();		//	スコアの変換を行った
		previousScore = score;					//	一つ前のスコアの更新を行った
	}
}
