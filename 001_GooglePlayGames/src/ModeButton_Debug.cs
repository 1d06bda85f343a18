using UnityEngine;

/// <summary>
/// 現在のゲームモードを表示するテキストを更新する
/// </summary>
public class ModeButton_Debug : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Any mode other than standard is shown as classic.
        this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = EvvaRio.Player.GetPlayer().GetGameMode() == Common.gameModeStanderd ? "すたんだーど" : "くらしっく";
	}
}
