/*
 * At Start, looks up the item for the player's viewed character ID and writes its Name into
 * viewName.
 */
using UnityEngine;
using UnityEngine.UI;
/*
 * 自身のテキストに
 * 当該キャラクターDBから、[Name]を取得し表示する。
 */
public class ViewName : MonoBehaviour
{
    // TextComponent
    public Text viewName;

    // Use this for initialization
    void Start()
    {
		int viewCharacterID = EvvaRio.Player.GetPlayer().GetViewCharacterID();
		Item characterItem = Item.GetItem(viewCharacterID);

        viewName.text = characterItem.Name;
    }
}
