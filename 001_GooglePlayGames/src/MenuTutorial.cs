using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// Shows tutorial boards as pages, starting with the first. After waitTime, each click replaces the
/// page with the next. After the last page, the tutorial step is increased, data is saved and the
/// object hides.
/// </summary>
public class MenuTutorial : MonoBehaviour
{

	public List<GameObject> board;		//	チュートリアルの画像

	/// <summary>
	/// This counts down only once, so after the first wait, clicks turn pages without delay.
	/// </summary>
	public float waitTime = 1;			//	開いた瞬間処理されない時間

	private int page;					//	ページ

	void Start ()
	{
		foreach (GameObject boardImage in board) {
			boardImage.SetActive (false);
		}
		
		board [0].SetActive (true);
	}

	void Update ()
	{
		if (waitTime > 0) {
			waitTime -= Time.deltaTime;
		} else {
			if (Input.GetMouseButtonDown (0)) {	//	クリックされたら
				board [page].SetActive (false);	//	前のページを非表示にする
				page ++;						//	ページを進める
				if (page == board.Count) {		//	読み終わったら非表示
					Player.GetPlayer ().SetTutorialNumbers (Player.GetPlayer ().GetTutorialNumbers () + 1);
					GameData.GetInstance ().Save ();
					gameObject.SetActive (false);	
				} else {						//	次のページを表示させる
					board [page].SetActive (true);
				}
			}
		}



	}
}
