/*
 * Sets the icon to the treasure-mode or normal sprite according to the player's current game mode
 * whenever SwitchIconSprite is called.
 */
using UnityEngine;
using EvvaRio;

public class SwitchIcon : MonoBehaviour {

    // スプライトデータ
    public SpriteRenderer icon;

    // 通常モードのスプライト
    public Sprite normal;

    // 宝探しモードのスプライト
    public Sprite treasure;

    // アイコンの設定
    public void SwitchIconSprite()
    {
        // プレイヤーから宝探しモードのアイコンを設定
        icon.sprite = Player.GetPlayer ().GetIsGameModeTreasure () ? treasure : normal;
    }
}
