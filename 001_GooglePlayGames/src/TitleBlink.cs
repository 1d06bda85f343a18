/*
 * Makes the title sprite blink. It stays hidden for blinkDelayTime, then shows for blinkTime, and
 * the timer resets at each switch. With the defaults it shows for 0.5 s every 20 s.
 */
using UnityEngine;

/* タイトル画像の点滅 */
public class TitleBlink : MonoBehaviour {

	public GameObject blinkSprite;			//	点滅させる画像
	public float blinkDelayTime = 20f;		//	点滅するまでの待ち時間
	public float blinkTime = 0.5f;			//	表示している時間

	private float timeCount;
	private bool isBlink;

	void Start () {
		blinkSprite.SetActive (false);
	}

	void Update () {
		timeCount += Time.deltaTime;

		/* 待ち時間が過ぎたら表示 */
		if (!isBlink && timeCount >= blinkDelayTime) {
			timeCount = 0;
			blinkSprite.SetActive (true);
			isBlink = true;
		}

		/* 表示時間が過ぎたら非表示 */
		if (isBlink && timeCount >= blinkTime) {
			timeCount = 0;
			blinkSprite.SetActive (false);
			isBlink = false;
		}
	}
}
