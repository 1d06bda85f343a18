using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows the run's characters, then its other items, as icons on the share picture. Each child is
/// one icon slot (an Image); unused slots are hidden.
/// </summary>
public class ShareItemsController : MonoBehaviour {

    public int playerCategoryID = 1;    //キャラクターのカテゴリーID

    public void SetItems (List<GetItems> items, List<int> characterIDs) {
        List<int> ids = new List<int> (characterIDs);
        foreach (GetItems item in items) {
            if (!ids.Contains (item.itemID)) ids.Add (item.itemID);
        }

        int i = 0;
        foreach (Transform slot in transform) {
            slot.gameObject.SetActive (i < ids.Count);
            if (i < ids.Count) {
                Item data = Item.GetItem (ids [i]);
                string path = data.CategoryID == playerCategoryID ? Common.characterIconPath : Common.itemIconPath;
                slot.GetComponent<Image> ().sprite = Resources.Load<Sprite> (path + data.ModelName);
            }
            i++;
        }
    }
}
