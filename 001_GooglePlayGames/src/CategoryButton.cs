/*
 * A collection-menu button for one item category. SetButton fills its labels, SetCategoryID stores
 * the category and shows or hides the new badge, and Push passes the category to the player data
 * before opening the details scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CategoryButton : MonoBehaviour
{
    public Text nameText;
    public Text percentageText;

    public GameObject newIcon;

    int categoryID;

    List<int> newItem = new List<int>();

    public void SetButton(string name, string percentage)
    {
        nameText.text = name;
        percentageText.text = percentage;
    }

    public void SetCategoryID(int id)
    {
        categoryID = id;

        // The badge is on when at least one item in the player's new-item list belongs to this
        // category, and the loop stops at the first match.
        newItem = EvvaRio.Player.GetPlayer().GetnewItemsID();
        bool isNew = false;
        foreach (int i in newItem)
        {
            if (Item.GetItem(i).CategoryID == categoryID)
            {
                isNew = true;
                break;
            }
        }
        newIcon.SetActive(isNew);
    }

    public void Push()
    {
        Debug.Log(EvvaRio.Player.GetPlayer().GetCategoryID());
        EvvaRio.Player.GetPlayer().SetCategoryID(categoryID);
        SceneManager.RequestScene("CollectionDetails", true);
    }
}
