using UnityEngine;
/// <summary>
/// 残り時間で、非表示にするか判断
/// </summary>
public class CountActiveTime : MonoBehaviour {

    // ゲーム内の経過時間を押さえておく用変数
    private float countTime;
    public float destoyTime = 1.5f;

  // Update is called once per frame
  void Update () {
        // 経過時間を加算
        countTime += Time.deltaTime;

        // 一定時間経過したら、オブジェクトを非表示にする
        if (countTime >= destoyTime) {
            // The timer is reset so the object hides again after the same delay when it is
            // reactivated.
            countTime = 0.0f;
            gameObject.SetActive(false);
        }
    }
}
