/*
 * At Start, looks up the item for the player's viewed character ID and writes its Detail text into
 * viewText.
 */
using UnityEngine;
using UnityEngine.UI;
/*
 * 自身のテキストに
 * 当該キャラクターDBから、[Detail]を取得し表示する。
 */
public class ViewText : MonoBehaviour
{
    // TextComponent
    public Text viewText;

    // Use this for initialization
    void Start()
    {
		int viewCharacterID = EvvaRio.Player.GetPlayer().GetViewCharacterID();
		Item characterItem = Item.GetItem(viewCharacterID);

        viewText.text = characterItem.Detail;
    }
}
