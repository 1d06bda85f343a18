/*
 * Fills one character slot of the selection page. SetCharacterData shows the icon, name, rarity
 * and new badge for an item, DestroyIcons hides the slot, and Push opens the character view for an
 * acquired item. Unacquired items show the Question sprite with no name or rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ViewCharacterIcon : MonoBehaviour
{
    // 名前表示オブジェクト
    public GameObject selectText;
    public GameObject nameplate;
    //アイコン
    public GameObject icon;
    public Sprite Question;
    //NewIcon
    public GameObject newIcon;

    public Vector3 nameplatePos = new Vector3(0f, -75f, 0f);

    public Image rarityImage;
    public List<Sprite> raritySprite;

    Item data;
    bool isGet;

    List<int> newItem = new List<int>();

    /// <summary>
    /// アイテムデータを渡す
    /// </summary>
    /// <param name="character">アイテムデータ</param>
    public void SetCharacterData(Item character, bool isGeted)
    {
        // The new-item list is kept in the field so Push can remove this item from it later.
        newItem = EvvaRio.Player.GetPlayer().GetnewItemsID();
        bool isNew = false;
        foreach(int id in newItem)
        {
            if(id == character.ID)
            {
                isNew = true;
                break;
            }
        }
        newIcon.SetActive(isNew);
        data = character;
               
        isGet = isGeted;
        
        //アクティブ
        icon.SetActive(true);
        nameplate.SetActive(true);
        rarityImage.gameObject.SetActive(true);

        // The sprite path is Common.characterIconPath followed by the item's ModelName.
        icon.GetComponent<Image>().sprite = Resources.Load<Sprite>(Common.characterIconPath + data.ModelName);
        nameplate.GetComponentInChildren<Text>().text = character.Name;
        Debug.Log("Name " + character.Name);

        icon.transform.SetParent(transform, false);
        nameplate.transform.SetParent(transform, false);
        nameplate.transform.localPosition = nameplatePos;
        nameplate.SetActive(isGeted);
        selectText.SetActive(true);

        if(rarityImage != null && raritySprite.Count >= data.Rarity)
        {
            // Rarity is 1-based: rarity 3 uses raritySprite[2].
            rarityImage.sprite = raritySprite[data.Rarity - 1];
        }

        if (isGeted == false)
        {
            icon.GetComponent<Image>().sprite = Question;
            rarityImage.gameObject.SetActive(false);
        }

        // The selected marker stays only on the player's current character.
        if (EvvaRio.Player.GetPlayer().GetCharacterID() != data.ID)
        {
            selectText.SetActive(false);
        }
    }

    public void DestroyIcons()
    {
        if (icon != null)
        {
            icon.SetActive(false);
            nameplate.SetActive(false);
        }

        isGet = false;
    }

    /// <summary>
    /// 押されたらキャラクター表示画面に遷移する
    /// </summary>
    public void Push()
    {
        // Only acquired slots react; DestroyIcons clears isGet, so hidden slots ignore presses.
        if (isGet == true)
        {
            EvvaRio.Player.GetPlayer().SetViewCharacterID(data.ID);
            SceneManager.RequestScene("CharacterView", true);

            // Opening the item clears its new badge by removing its ID and saving the list.
            newItem.Remove(data.ID);
            EvvaRio.Player.GetPlayer().SetnewItemsID(newItem);
            EL_Singleton<EvvaRio.GameData>.GetInstance().Save();
        }
    }
}
