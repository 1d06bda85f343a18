using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

/* チュートリアルの進行 */
public class TutorialController : MonoBehaviour
{

	public List<Sprite> standardScore;
	public List<Sprite> standardTreasure;
	public List<Sprite> classic;
	public GameObject tutorialObj;
	public Image tutorialImage;
	public float tutorialTime;
	
	private List<Sprite> tutorialSprite;
	private int nowPage = 0;
	private float countTime = 0;
	private bool isViewTutorial = false;
	
	void Start ()
	{

		if (tutorialObj == null) {
			Debug.LogError ("Not Setting TutorialObject.");	
		}
		
		if (tutorialImage == null) {
			Debug.LogError ("Not Setting TutorialImage.");	
		}

		// isViewTutorial starts false, so the tutorial image starts hidden until
		// SetIsViewTutorial.
		tutorialObj.SetActive (isViewTutorial);
		if (tutorialSprite == null) {
			tutorialSprite = CheacktutorialSprite (EvvaRio.Player.GetPlayer ().GetTutorialNumbers (), EvvaRio.Player.GetPlayer ().GetGameMode ());
		}
		if (!GetIsTutorial ()) {
			gameObject.SetActive (false);	
		}
	}

	/* 更新 */
	void Update ()
	{
		if (isViewTutorial && GetIsTutorial ()) {	//	チュートリアルが呼ばれているか?
			/* カウントの更新 */
			if (tutorialTime > countTime) {
				countTime += Time.deltaTime;	
			}

			if (Input.GetMouseButtonDown (0)) {
				Tap ();	
			}
		}
	}

	/* チュートリアル画像の割り振り */
	private List<Sprite> CheacktutorialSprite (int number, string gamemode)
	{
		// A mode that doesn't match the step gives null; for example, the classic step in standard
		// mode shows nothing.
		switch (number) {
			case (int)eTutorial.eStandard_Score:	//	スコア地点への誘導
				return gamemode == Common.gameModeStanderd ? standardScore : null;

			case (int)eTutorial.eStandard_Treasure:	//	宝探し用絵誘導
				return gamemode == Common.gameModeStanderd ? standardTreasure : null;

			case (int)eTutorial.eClassic:	//	ルーン解説用の誘導
				return gamemode == Common.gameModeClassic ? classic : null;

			default:	//	上記以下のチュートリアルは有り得ないので適用させない
				return null; 
		}
	}

	/* 画面をタップした時の命令 */
	public void Tap ()
	{
		// With tutorialTime 2, clicks in the first 2 s of a page are ignored. countTime returns to
		// 0 on each new page.
		if (tutorialTime <= countTime) {	//	カウントが規定時間を超えていたら
			if (nowPage + 1 < tutorialSprite.Count) {	//	まだ残りページが存在していたら
				nowPage ++;
				countTime = 0;
				tutorialImage.sprite = tutorialSprite [nowPage];	//	ページを捲る
			} else if (nowPage + 1 >= tutorialSprite.Count) {	// もう残りページが無かったら
				// Clearing the list makes GetIsTutorial false, which hides the tutorial object and
				// stops Update.
				tutorialSprite = null;
				tutorialObj.SetActive (GetIsTutorial ());
				/* チュートリアル番号が宝探し完了まで満たない場合 */
				if (EvvaRio.Player.GetPlayer ().GetTutorialNumbers () < (int)eTutorial.eClassic) {
					GameObject.Find ("Player").GetComponent<GameCharacter> ().SetIsActive (true);	//	プレイヤー起動
					/* チュートリアルが進行していた場合 */
					EvvaRio.Player.GetPlayer ().SetTutorialNumbers (EvvaRio.Player.GetPlayer ().GetTutorialNumbers () + 1);
				} else {
					EvvaRio.Player.GetPlayer ().SetTutorialNumbers (EvvaRio.Player.GetPlayer ().GetTutorialNumbers () + 1);
					GameData.GetInstance ().Save ();
				}
			}
		}
	}

	/* チュートリアルを呼んだことを宣言する関数 */
	public void SetIsViewTutorial (bool isView)
	{	
		isViewTutorial = isView;	//	宣言
		tutorialObj.SetActive (isViewTutorial);	//	どうなるかに応じてオブジェクトの表示非表示
		if (tutorialSprite == null) {	//	 　画像が割り当てられていない場合
			tutorialSprite = CheacktutorialSprite (EvvaRio.Player.GetPlayer ().GetTutorialNumbers (), EvvaRio.Player.GetPlayer ().GetGameMode ());	//	画像を割り当てる
		}

		if (tutorialSprite.Count != 0) {
			// nowPage is not reset here, so showing the tutorial again resumes at the current
			// page.
			tutorialImage.sprite = tutorialSprite [nowPage];	//	チュートリアルが呼び出されたらその時の配列による
		}
	}

	/* チュートリアルが進行可能かをいつでも聞けるようにする関数 */
	public bool GetIsTutorial ()
	{
		// True exactly while a page list is assigned. Start and Tap use this to hide or end the
		// tutorial.
		return tutorialSprite == null ? false : true;
	}
}
