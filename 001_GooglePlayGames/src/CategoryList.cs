/*
 * Builds the collection menu at Start. After loading saved data, it makes one CategoryButton for
 * each counted category in the category table and labels it with the share of that category's
 * items the player has acquired. Each added button grows this container's height by ButtonSize.y
 * so the list can scroll. A category is skipped when its Name is null or its Category value
 * appears in notCollectonCategory.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CategoryList : MonoBehaviour
{
    /// <summary>
    /// コレクションボタンのベース
    /// </summary>
    public RectTransform ButtonBase;
    /// <summary>
    /// コレクションボタンのサイズ
    /// </summary>
    public Vector2 ButtonSize;
    /// <summary>
    /// 数えないカテゴリーのリスト
    /// </summary>
    public List<string> notCollectonCategory;

    void Start()
    {
        EL_Singleton<EvvaRio.GameData>.GetInstance().Load();

        //ItemCategoryのDBすべてを持ってくる
        List<ItemCategory> itemCategoryList = new List<ItemCategory>();
        itemCategoryList = ItemCategory.GetItemCategoryList();
        //ボタンのサイズを保存しておく
        RectTransform thisRect = this.gameObject.GetComponent<RectTransform>();
        //ボタンのサイズを0にする
        thisRect.sizeDelta = new Vector2(ButtonSize.x,0);

        //Itemのすべてを格納する
        List<Item> allItems = Item.GetItemList();
        //カテゴリーごとにItem情報をいれるリスト
        List<Item> itemCategoryInfo =new List<Item>();
        //獲得済みのアイテム情報
        List<int> acquisitionItemID = EvvaRio.Player.GetPlayer().GetAcquisitionItem();

        //アイテムのカテゴリー分割り振りを行う
        for (int i = 0; i < itemCategoryList.Count; i++)
        {
            //コレクションボタンに付与するカテゴリー名
            string colectionCategoryName = itemCategoryList[i].Name;
            // Cleared when the category's Category field, not its Name, equals any entry in
            // notCollectonCategory.
            bool isCategoryCount = true;
            //「店長」カテゴリーなど、数えないカテゴリーかどうかの判断
            foreach (string notCount in notCollectonCategory)
            {
                    //データベースのカテゴリーが、数えないリストに含まれていたら
                    if (itemCategoryList[i].Category == notCount) isCategoryCount = false;
            }
            //数えるカテゴリーの時だけ判定を行う
            if (colectionCategoryName != null && isCategoryCount == true)
            {
                //ボタンのYの大きさをゲームオブジェクトに格納して、ボタンを追加したときにスクロールできるようにする。
                thisRect.sizeDelta = thisRect.sizeDelta + new Vector2 (0,ButtonSize.y);

             

                //ボタンの複製
                RectTransform setButton = Instantiate(ButtonBase);
                //親要素を貼る時、解像度変更による修正を行わない
                setButton.transform.SetParent(transform, false);

                //アイテムのカテゴリーを探す
                CategoryButton itemCategory = setButton.gameObject.GetComponent<CategoryButton>();

                //カテゴリーに所属するアイテムを探す
                foreach (Item item in allItems)
                {
                    // Items are matched on the category ID, so itemCategoryInfo holds only this
                    // category's items; it is replaced with a new list after each button.
                    if (item.CategoryID == itemCategoryList[i].ID)
                    {
                        itemCategoryInfo.Add(item);
                    }
                }

                //カテゴリーに所属するアイテムと、獲得済みアイテムのIDを比較して、パーセンテージを算出する
                int colectedCount = 0;
                // Each category item counts once if its ID appears anywhere in the acquired list,
                // because the inner break stops duplicate acquired IDs from counting twice.
                foreach (Item check in itemCategoryInfo)
                {
                    foreach (int acquired in acquisitionItemID)
                    {
                        if (check.ID == acquired)
                        {
                            colectedCount++;
                            break;
                        }
                    }
                }
                //コレクションボタンに数表記でセットする
                float percentage = itemCategoryInfo.Count == 0 ? 0.0f : (float)colectedCount / itemCategoryInfo.Count *100.0f;
                // For example, 3 of 8 items collected gives 37.5, which is formatted with one
                // decimal as "37.5%". A category with no items shows "0.0%" instead of dividing by
                // zero.
                string percentageStr = string.Format("{0:0.0}", percentage)+"%";
                //ボタンにセットしていく
                itemCategory.SetButton(colectionCategoryName, percentageStr);
                // SetCategoryID also reads the player's new-item list to show or hide this
                // button's new badge.
                itemCategory.SetCategoryID(itemCategoryList[i].ID);

                //ボタンをずらす
                transform.position = new Vector2(transform.position.x, transform.position.y - ButtonSize.y);


                //中にためていた個別カテゴリーのItem情報を空にする
                itemCategoryInfo = new List<Item>();
            }
        }
    }
}
