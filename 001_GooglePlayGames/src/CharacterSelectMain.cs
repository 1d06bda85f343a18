/*
 * Shows the player's character items as pages of icons with wrap-around paging. Start finds the
 * category whose Category equals Common.playerCharacterCategoryName, splits its items into pages
 * of maxDisplay, and builds one ViewCharacterIcon per slot of the first page. It then replays
 * NextPage to return to the page saved in the player data. NextPage and BackPage reuse those icons
 * by index, mark each as acquired when its ID is in the acquired list, and both store the new page
 * number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharacterSelectMain : MonoBehaviour
{
    /// <summary>
    /// Items per page; ChangPageText also divides by this to get the page count.
    /// </summary>
    public int maxDisplay = 6;

    public GameObject iconBase;
    public float JudgmentCriteria = 10.0f;

    public Text pageText;

    List<Item> characterList = new List<Item>();
    List<ViewCharacterIcon> characterView = new List<ViewCharacterIcon>();
    List<List<Item>> eachPageItems = new List<List<Item>>();
    List<int> acquisitionItemID = new List<int>();

    Vector2 touchBgin;
    Vector2 touchEnd;
    int pageNumber;
    int maxPage;

    // Use this for initialization
    void Start()
    {
        EL_Singleton<EvvaRio.GameData>.GetInstance().Load();

        List<Item> allItem = Item.GetItemList();
        List<ItemCategory> itemCategories = ItemCategory.GetItemCategoryList();

        acquisitionItemID = EvvaRio.Player.GetPlayer().GetAcquisitionItem();

        // 「キャラクター」カテゴリーのIDを探す
        int characterCategoryID = 0;
        foreach (ItemCategory itemCategory in itemCategories)
        {
            if (itemCategory.Category == Common.playerCharacterCategoryName)
            {
                characterCategoryID = itemCategory.ID;
                break;
            }
        }
        // 0 doubles as the not-found value; after the error the search goes on with
        // characterCategoryID still 0.
        if (characterCategoryID == 0)
        {
            Debug.LogError("Specified category was not found.");
        }

        // 全アイテムからキャラクターカテゴリーに該当するアイテムを抽出しリストに加える
        foreach (Item item in allItem)
        {
            if (item.CategoryID == characterCategoryID)
            {
                characterList.Add(item);
            }
        }

        int count = 0;
        int totalCount = 0;
        List<Item> eachPage = new List<Item>();
        foreach (Item item in characterList)
        {
            totalCount++;
            count++;
            eachPage.Add(item);
            // A page closes when it reaches maxDisplay items or the last character is added. For
            // example, 14 characters with maxDisplay 6 give pages of 6, 6 and 2.
            if (count == maxDisplay || totalCount == characterList.Count)
            {
                eachPageItems.Add(eachPage);
                eachPage = new List<Item>();
                count = 0;
            }
        }

        // Icons are created only for the first page's slots. A later page exists only when the
        // first page is full, so every page fits and NextPage and BackPage can fill the slots by
        // index.
        for (int i = 0; i < eachPageItems[0].Count; i++)
        {
            GameObject clone = Instantiate(iconBase);
            clone.transform.SetParent(transform, false);
            characterView.Add(clone.GetComponent<ViewCharacterIcon>());
            bool isAcquisitionItem = false;
            foreach (int itemId in acquisitionItemID)
            {
                if (characterList[i].ID == itemId)
                {
                    isAcquisitionItem = true;
                }
            }
            characterView[i].SetCharacterData(eachPageItems[0][i], isAcquisitionItem);
        }

        ChangPageText(pageNumber, characterList.Count);

        int wakenPage = EvvaRio.Player.GetPlayer().GetPage();
        // pageNumber starts at 0, so calling NextPage wakenPage times lands on the saved page and
        // writes it back again.
        for (int i = 0; i < wakenPage; i++)
        {
            NextPage();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void NextPage()
    {
        pageNumber++;
        // Going past the last page wraps to page 0: with three pages, page 2 goes to 0.
        if (pageNumber >= eachPageItems.Count)
        {
            pageNumber = 0;
        }

        EvvaRio.Player.GetPlayer().SetPage(pageNumber);

        // Every icon is hidden first, so slots beyond a shorter page's item count stay hidden.
        foreach (ViewCharacterIcon iv in characterView)
        {
            iv.DestroyIcons();
            iv.gameObject.SetActive(false);
        }

        for (int i = 0; i < eachPageItems[pageNumber].Count; i++)
        {
            // IDの配列に含まれているか
            bool isGacha = false;
            for (int j = 0; j < acquisitionItemID.Count; j++)
            {
                if (acquisitionItemID[j] == eachPageItems[pageNumber][i].ID)
                {
                    isGacha = true;
                    break;
                }
            }

            characterView[i].gameObject.SetActive(true);
            characterView[i].SetCharacterData(eachPageItems[pageNumber][i], isGacha);
        }

        ChangPageText(pageNumber, characterList.Count);

    }

    public void BackPage()
    {
        pageNumber--;
        if (pageNumber < 0)
        {
            // Going back from page 0 wraps to the last page.
            pageNumber = eachPageItems.Count - 1;
        }

        EvvaRio.Player.GetPlayer().SetPage(pageNumber);

        foreach (ViewCharacterIcon iv in characterView)
        {
            iv.DestroyIcons();
            iv.gameObject.SetActive(false);
        }

        for (int i = 0; i < eachPageItems[pageNumber].Count; i++)
        {
            // 配列に含まれているか
            bool isGacha = false;
            for (int j = 0; j < acquisitionItemID.Count; j++)
            {
                if (acquisitionItemID[j] == eachPageItems[pageNumber][i].ID)
                {
                    isGacha = true;
                    break;
                }
            }

            characterView[i].gameObject.SetActive(true);
            characterView[i].SetCharacterData(eachPageItems[pageNumber][i], isGacha);
        }

        ChangPageText(pageNumber, characterList.Count);
    }

    void ChangPageText(int page,int maxItems)
    {
        int displayPage = page + 1;
        // Ceiling division: 14 items with maxDisplay 6 give 14/6 = 2, plus 1 for the remainder, so
        // page 0 reads "1/3".
        maxPage = maxItems / maxDisplay;
        if (maxItems % maxDisplay != 0) maxPage++;
        pageText.text = displayPage.ToString() + "/" + maxPage.ToString();
    }
}
