using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

/// <summary>
/// Sets this object's Image to the standard or classic artwork from the current game mode. Any mode
/// other than standard gets the classic sprite. An error is logged if there is no Image.
/// </summary>
public class ModeChangeButton : MonoBehaviour
{


	public Sprite classicImg;	//	クラシック画像
	public Sprite standerdImg;	//	スタンダード画像

    // Use this for initialization
    void Start()
    {

		/* 画像にImageコンポーネントが入っていたら */
		if (GetComponent<Image> () != null) {
			Image image = GetComponent<Image>();
			image.sprite = Player.GetPlayer().GetGameMode () == Common.gameModeStanderd ? standerdImg : classicImg;		//	画像の登録	
		} else {
			/* 持ってなかったらエラーを投げる */
			Debug.LogError("not faind componet 'Image'.");
		}

    }
}
