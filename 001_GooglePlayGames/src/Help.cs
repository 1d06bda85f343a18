/*
 * Pages through help panels one at a time, showing a 1-based page number in the first child Text.
 * Next and back wrap around at either end. Start requires at least one panel, since it shows index
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Help : MonoBehaviour {

	public List<GameObject> help;
	private Text page;			//ページ数
	private int nowPage;		//現在のページ数

	// Use this for initialization
	void Start () {
	
		nowPage = 0;
		foreach (GameObject helpPage in help) {	//解説分全部非表示
			helpPage.SetActive (false);
		}
		help [nowPage].SetActive (true);	//最初のページを表示
		page = GetComponentInChildren<Text> ();
		page.text = (1).ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//次のページ
	public void NextPage(){
		help [nowPage].SetActive (false);
		nowPage++;
		// With 3 pages, moving next from page 3 (index 2) wraps to page 1.
		if (nowPage >= help.Count) {
			nowPage = 0;
		}
		help [nowPage].SetActive (true);
		page.text = (nowPage + 1).ToString ();
	}

	//前のページ
	public void BackPage(){
		help [nowPage].SetActive (false);
		nowPage--;
		if (nowPage < 0) {
			nowPage = help.Count - 1;
		}
		help [nowPage].SetActive (true);
		page.text = (nowPage + 1).ToString ();
	}
}
