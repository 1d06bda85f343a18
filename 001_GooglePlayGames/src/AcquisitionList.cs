/*
 * Builds a horizontal strip of acquired-item icons and lets the shared result dialog step through
 * them. SetItems instantiates one ItemIconController per acquired item, skipping the item whose ID
 * equals keyID. It fills each icon with its item's data and records the icon and its Item in two
 * lists that share indices. Icons open the dialog through Push, and NextItem and BackItem find the
 * dialog's current Item in the list and push the neighbouring icon, wrapping at both ends. Push
 * does nothing while the pop flag held here is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcquisitionList : MonoBehaviour {

    /// <summary>
    /// Template that SetItems instantiates for each shown item; it must carry an
    /// ItemIconController.
    /// </summary>
    public RectTransform itemIcon;
    public Vector2 cellSize = new Vector2 (100, 100);
    public GameObject dialog;
    /// <summary>
    /// Kept index-aligned with itemIcons: both lists get one entry per shown item in the same step,
    /// and NextItem and BackItem rely on that.
    /// </summary>
    private List<Item> items = new List<Item> ();
    private List<ItemIconController> itemIcons = new List<ItemIconController> ();

    public int PlayerID = 1;
    public int keyID = 2101;

    // 左のアイテム参照ボタン
    public GameObject left;
    // 右のアイテム参照ボタン
    public GameObject right;

    private bool isPopDialog = false;

    private Vector2 initPosition;
    private Dialog dialogController;
    private Vector2 touchBgin;
    private Vector2 touchEnd;

    // Use this for initialization
    void Start ()
    {
        RectTransform thisRect = this.gameObject.GetComponent<RectTransform> ();
        // The strip starts with zero width, and SetItems widens it by 1.5 cells for each shown
        // icon.
        thisRect.sizeDelta = new Vector2 (0, cellSize.y);
        dialogController = dialog.GetComponent<Dialog> ();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetItems(List<GetItems> item)
    {
        RectTransform thisRect = this.gameObject.GetComponent<RectTransform> ();
        RectTransform parent = transform.parent.gameObject.GetComponent<RectTransform> ();

        // With at most one entry there is nothing to step to, so both arrow buttons are removed.
        // This count includes a keyID entry, which gets no icon.
        if (item.Count <= 1) {
            Destroy (left);
            Destroy (right);
        }

        for(int i = 0; i < item.Count; i++)
        {
            // 説明用keyは表示しない
            if(keyID != item[i].itemID)
            {
                RectTransform rtransform = Instantiate (itemIcon);
                rtransform.transform.SetParent (this.transform, false);
                ItemIconController itemController = rtransform.gameObject.GetComponent<ItemIconController> ();

                // アイテムがキャラクタじゃないかチェックする
                bool isCharacter = false;
                Item acquiredItem = Item.GetItem (item [i].itemID);
                // An item counts as a character when its category equals PlayerID; this only
                // decides which NEW label the icon shows.
                if(acquiredItem.CategoryID == PlayerID)
                {
                    isCharacter = true;
                }
                // NEWかどうかを設定する
                itemController.SetIsNew (item [i].isFirstGet, isCharacter);
                itemController.SetItemData (Item.GetItem (item [i].itemID));

                Item itemData = Item.GetItem (item [i].itemID);
                itemIcons.Add (itemController);
                items.Add (itemData);

                // The icon folder is chosen by category 1 as a literal, independent of PlayerID.
                if (itemData.CategoryID == 1)
                {
                    Debug.Log(Common.characterIconPath + itemData.ModelName);
                    itemController.SetIcon (Common.characterIconPath + itemData.ModelName);
                }
                else
                {
                    itemController.SetIcon (Common.itemIconPath + itemData.ModelName);
                }
                itemController.SetName(Item.GetItem(item[i].itemID).Name);

                itemController.SetDialog (dialog);
                itemController.SetParent (this);

                // Example: with the default 100-pixel cell, each shown icon adds 150 to the width,
                // so three icons give 450.
                thisRect.sizeDelta = new Vector2 (cellSize.x * 1.5f + thisRect.sizeDelta.x, cellSize.y);

                // Once the strip is at least as wide as its parent, each further icon also moves
                // it right by half the added width, which is 75 pixels with the default cell.
                if (thisRect.sizeDelta.x >= parent.sizeDelta.x)
                {
                    transform.localPosition = new Vector3 (transform.localPosition.x + cellSize.x * 1.5f / 2, transform.localPosition.y, 0f);
                }

            }
        }

        dialog.SetActive (false);

    }

    public void BackPush()
    {
        dialogController.DeleteRisulteDialog ();
    }

    public void NextItem()
    {
        // IndexOf returns -1 when the dialog's Item is not in the list; the increment then gives
        // 0, and in BackItem the decrement wraps to the last index.
        if (itemIcons.Count == 1) return;
        Item item = dialogController.GetItemData ();
        int index = items.IndexOf (item);

        dialogController.DeleteRisulteDialog ();
        index++;

        if (index == items.Count)
            index = 0;

        // Push opens the dialog on the neighbour only if the pop flag is false at this point.
        itemIcons [index].Push ();
    }
     
    public void BackItem()
    {
        if (itemIcons.Count == 1) return;
        Item item = dialogController.GetItemData ();
        int index = items.IndexOf (item);

        dialogController.DeleteRisulteDialog ();
        index--;

        if (index < 0)
            index = items.Count - 1;

        itemIcons [index].Push ();
    }

    public void SetIsPopDialog(bool ispop)
    {
        isPopDialog = ispop;
    }

    public bool GetIsPopDialog()
    {
        return isPopDialog;
    }
}
