/*
 * At Start, sets rarityImage to the sprite for the viewed character's rarity. Rarity is 1-based,
 * so rarity 2 uses raritySprite[1], and the image is left unchanged when the list is too short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ViewRarity : MonoBehaviour
{
    // ImageComponent
    public Image rarityImage;

    public List<Sprite> raritySprite;

    // Use this for initialization
    void Start()
    {
        int viewCharacterID = EvvaRio.Player.GetPlayer().GetViewCharacterID();
        Item characterItem = Item.GetItem(viewCharacterID);

        if (rarityImage != null && raritySprite.Count >= characterItem.Rarity)
        {
            rarityImage.sprite = raritySprite[characterItem.Rarity - 1];
        }
    }
}
