using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an icon image. While flashing is on, it pulses the alpha between 0 and 1 at changeRate per
/// second. Turning flashing off restores full opacity on the next frame.
/// </summary>
public class InstantItemSkillIcon : MonoBehaviour {

	private const float POSITIVE = 1f;	//	明るく光る
	private const float NEGATIVE = -1f;	//	ﾀﾞｸ光る

	public Image icon;	//	キャンバス上での反映場所
	public float changeRate;	//	点滅させる間隔
	private bool isFlashing;	//	点滅しているか
	private float sign = 1;	//	符合(省略形で消すと、何故か機能しなかった)

	/* 初期化処理 */
	void Start () {
		/* 設定がされていなかったらエラーを投げる */
		if (icon == null) {
			Debug.LogError ("not set InstantItemIcon.icon.");
		} else if (icon.sprite == null) {
			// The image is hidden while it has no sprite; SetIcons shows it again.
			icon.gameObject.SetActive (false);	//	画像が無い場合は非表示にする
		}
	}

	/* 更新 */
	void Update () {
		if (isFlashing) {
			/* 画像の切り替え */
			if (icon.color.a <= 0) {
				sign = POSITIVE;
			} else if (icon.color.a >= 1) {
				sign = NEGATIVE;
			}

			/* 点滅してる場合は半透明へと変わっていく */
			icon.color = new Color (icon.color.r, icon.color.g, icon.color.b, icon.color.a + changeRate * Time.deltaTime * sign);
		} else if (icon.color.a != 1) {
			icon.color = new Color (icon.color.r, icon.color.g, icon.color.b, 1);
		}
	}

	/* ｱｲｺﾝの割り当て */
	public void SetIcons (Sprite iconSprite)
	{
		/* 画像が割り当てられている場合 */
		if (iconSprite != null) {
			icon.gameObject.SetActive (true);
			icon.sprite = iconSprite;
		}
	}

	/* ｱｲｺﾝの削除 */
	public void DeleteIcons ()
	{
		/* 点滅させない効果と、非表示設定 */
		isFlashing = false;
		if (icon != null) {
			icon.gameObject.SetActive (false);	//	ｱｲｺﾝを非表示
		}
	}

	/* ｱｲｺﾝを点滅させるかを設定する */
	public void SetIsFlashing (bool isflashing)
	{
		isFlashing = isflashing;
	}

	/* 割り当てられているか */
	public bool IsSetSprite ()
	{
		// DeleteIcons only hides the image and keeps the sprite, so this still returns true
		// afterwards.
		return icon.sprite == null ? false : true;
	}
}
