using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replaces the linked Text's content with the string it is given.
/// </summary>
public class KeyViewController : MonoBehaviour {

	public Text text;

	public void SetText (string number)
	{
		text.text = number;	//	プレイヤーの持っている鍵の個数を反映させる
	}
}
