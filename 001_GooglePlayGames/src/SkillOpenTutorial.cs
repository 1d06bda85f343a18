using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

/* スキル解放の説明 */
public class SkillOpenTutorial : MonoBehaviour
{

	public float waitTime = 1;

	// Use this for initialization
	void Start ()
	{
		List<Skill> skill = Skill.GetSkillList ();	//	スキルを取得
		// The first skill starts the minimum, and the loop lowers it to the smallest OpenCoin.
		int minneedCoin = skill [0].OpenCoin;	//	スキルを開放するのに必要なコイン個数を一番リストの先頭を参照して設定
		
		/* スキルを開放する必要コインの最小値を探す */
		foreach (Skill cmparison in skill) {
			/* 見ているスキルの必要コインがより少なかったら */
			if (cmparison.OpenCoin < minneedCoin) {
				minneedCoin = cmparison.OpenCoin;
			}
		}

		GameData.GetInstance().Load();
		bool isOpen = !EvvaRio.Player.GetPlayer().GetEndSkillOpenTutorial() && EvvaRio.Player.GetPlayer ().GetCoin () >= minneedCoin && EvvaRio.Player.GetPlayer ().GetSkillOpenCharacter ().Count <= 0 && !(EvvaRio.Player.GetPlayer().GetTutorialNumbers() < (int)eTutorial.eClassic);	//	スキルの開放条件に引っかかっているか(コイン条件とスキル解放条件)
		gameObject.SetActive (isOpen);	//	プレイ前回の時にスキルが空いてない且つ

		/* もし生成されていたら */
		if (isOpen) {
			/* 説明を表示済みとして記録する */
			EvvaRio.Player.GetPlayer().SetEndSkillOpenTutorial(true);
		}

		// Runs whether or not the hint opened, so the loaded data is written back either way.
		GameData.GetInstance().Save();
	}

	void Update ()
	{
		/* 更新管理 */
		if (waitTime >= 0) {
			waitTime -= Time.deltaTime;
		} else if (Input.GetMouseButtonDown (0)) {
			gameObject.SetActive (false);
		}
	}
}
