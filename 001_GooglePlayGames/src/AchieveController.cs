/*
 * Computes a 0–100 completion percentage for an achievement from the player's saved stats and
 * acquired items. One lazily created instance precomputes, for each item category, the items
 * flagged as achievement items. It also caches each parsed item-combination condition by
 * achievement ID the first time that condition is used. CheckAchieve reloads game data and picks a
 * rule by achieve.Category. It then divides the relevant count by the target in
 * achieve.Conditions, scales that to a percentage, subtracts the caller's progress and clamps the
 * result.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

public class AchieveController {

    /// <summary>
    /// Created once by GetAchieveController, so both caches below persist across every CheckAchieve
    /// call.
    /// </summary>
    private static AchieveController mySelf;

    //アイテム取得条件一致の実績管理
    private List<ItemCondination> itemConbination = new List<ItemCondination> ();

    //アイテムカテゴリー
    private List<List<Item>> categoryItem = new List<List<Item>> ();

    /// <summary>
    /// Full item master list, loaded once in the constructor and read only while building
    /// categoryItem.
    /// </summary>
    private List<Item> itemList = new List<Item> ();

    /// <summary>
    /// Builds categoryItem with one entry per ItemCategory, in the order GetItemCategoryList
    /// returns them, so eItemCategory conditions index by list position rather than by category ID.
    /// Each entry keeps only items whose CategoryID matches and whose AchievementItem flag is set;
    /// a category with no such items still gets an empty list.
    /// </summary>
    public AchieveController () {
        itemConbination = new List<ItemCondination> ();
        itemList = Item.GetItemList ();
        List<ItemCategory> itemCategoryList = ItemCategory.GetItemCategoryList ();
        foreach (ItemCategory itcMaster in itemCategoryList) {
            List<Item> categoryItems = new List<Item> ();
            foreach (Item itMaster in itemList) {
                if (itMaster.CategoryID == itcMaster.ID && itMaster.AchievementItem) {
                    categoryItems.Add (itMaster);
                }
            }
            categoryItem.Add (categoryItems);
            // Logs each selected item's name; this has no effect on the computed results.
            foreach (Item itMaster in categoryItems) {
                Debug.Log (itMaster.Name);
            }
        }
    }

    //実績の種類
    private enum achieveCategoryNumber {
        /// <summary>
        /// Values start at 1 and the rest follow implicitly (eItemCategory = 2 up to ePlayCount =
        /// 18). They are matched against achieve.Category, so inserting or reordering members
        /// changes which rule a stored category number selects.
        /// </summary>
        eItemCondination = 1,
        eItemCategory,
        eAllItems,
        eMileage,
        eTotalMileage,
        eTotalCoin,
        eDieTypeArrow,
        eDieTypeSlash,
        eDieTypeFlame,
        eDieTypeThunder,
        eDieTypeRiver,
        eDieTypeFlowed,
        eDieTypeDeadLine,
        eItemCount,
        eItemGetCount,
        eOpenChest,
        eDieTypeWind,
        ePlayCount,
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static AchieveController GetAchieveController () {
        if (mySelf == null) {
            mySelf = new AchieveController ();
        }
        return mySelf;

    }

    /// <summary>
    /// progress is subtracted from the computed percentage, so passing the previously reported
    /// value yields the gain since then, and the default 0 yields the absolute percentage. Example
    /// for eMileage: a personal best of 250, Conditions "1000" and progress 10 give 250 / 1000 *
    /// 100 − 10 = 15.
    /// </summary>
    public float CheckAchieve (Achieve achieve, float progress = 0) {
        // Reloads saved data on every call, before any Player getter below is read.
        GameData.GetInstance ().Load ();
        float achieveProgress = 0;
        // IDs of the items the player has acquired, used by the item-based rules.
        List<int> itemID = Player.GetPlayer ().GetAcquisitionItem ();
        int count = 0;
        string itemsStr = string.Empty;
        switch (achieve.Category) {
            case (int)achieveCategoryNumber.eItemCondination:
                bool isNull = true;
                int conbinationNumber = 0;
                // Looks for a combination already parsed for this achievement ID; isNull stays
                // true on the first call for that ID.
                for (int i = 0; i < itemConbination.Count; i++) {
                    if (itemConbination [i].id == achieve.ID) {
                        conbinationNumber = i;
                        isNull = false;
                        break;
                    }
                }
                List<int> idList = new List<int> ();
                if (isNull) {
                    itemsStr = achieve.Conditions;
                    // Splits Conditions on "_" into integer IDs. For "3_7_12" the loop takes 3,
                    // then 7, then the remainder 12 through the no-separator branch, giving [3, 7,
                    // 12].
                    while (itemsStr != string.Empty) {
                        int slashNumber = itemsStr.IndexOf ("_");
                        if (slashNumber > 0) {
                            idList.Add (int.Parse (itemsStr.Substring (0, slashNumber)));
                            itemsStr = itemsStr.Remove (0, slashNumber + 1);
                        } else if (slashNumber < 0) {
                            idList.Add (int.Parse (itemsStr));
                            itemsStr = string.Empty;
                        }
                    }
                    // Cached so later calls for the same achievement skip parsing; a changed
                    // Conditions string for an ID already cached is not reread.
                    ItemCondination parsedConbination = new ItemCondination ();
                    parsedConbination.ItemConbination (achieve.ID, idList);
                    itemConbination.Add (parsedConbination);
                    conbinationNumber = itemConbination.Count - 1;
                }
                int matchCount = 0;
                // Counts every pair of equal IDs, so an ID repeated in either list counts more
                // than once. Example: acquired [3, 7] against [3, 7, 12] gives 2 matches, and 2 /
                // 3 * 100 is about 66.7 percent.
                foreach (int id in itemID) {
                    foreach (int conditionId in itemConbination[conbinationNumber].items) {
                        if (id == conditionId) {
                            matchCount++;
                        }
                    }
                }
                achieveProgress = ((float)matchCount / itemConbination [conbinationNumber].items.Count) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eItemCategory:
                // Conditions holds a position in categoryItem, that is, in the category order
                // built by the constructor; an index outside that list throws.
                int categoryNum = int.Parse (achieve.Conditions);
                count = 0;
                foreach (int id in itemID) {
                    foreach (Item itMaster in categoryItem[categoryNum]) {
                        if (id == itMaster.ID) {
                            count++;
                        }
                    }
                }
                // Example: owning 4 of a category's 8 achievement items gives 50 percent.
                achieveProgress = ((float)count / categoryItem [categoryNum].Count) * 100 - progress;
                break;
            // eAllItems leaves achieveProgress at 0.
            case (int)achieveCategoryNumber.eAllItems:
                break;
            case (int)achieveCategoryNumber.eMileage:
                // This rule and the counter rules after it share one shape: the player's value
                // divided by the target parsed from Conditions, times 100. A target of "500" with
                // a value of 600 gives 120, which is clamped to 100 below.
                achieveProgress = (Player.GetPlayer().GetPersonalBast() / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eTotalMileage:
                achieveProgress = (Player.GetPlayer().GetTotalScore() / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eTotalCoin:
                achieveProgress = ((float)(Player.GetPlayer().GetTotalCoin()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeArrow:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeArrow()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeSlash:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeSlash()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeFlame:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeFlame()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeThunder:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeThunder()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeRiver:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeRiver()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeFlowed:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeFlowed()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eDieTypeDeadLine:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeDeadLine()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
            case (int)achieveCategoryNumber.eItemCount:
                // Reads Conditions as "itemID_count". Every "_"-terminated part overwrites
                // targetItemID, so "3_7_5" ends with targetItemID 7 and itemNumber 5.
                itemsStr = achieve.Conditions;
                int targetItemID = 0;
                int itemNumber = 0;

                while (itemsStr != string.Empty) {
                    int slashNumber = itemsStr.IndexOf ("_");
                    if (slashNumber > 0) {
                        targetItemID = int.Parse (itemsStr.Substring (0, slashNumber));
                        itemsStr = itemsStr.Remove (0, slashNumber + 1);
                    } else if (slashNumber < 0) {
                        itemNumber = int.Parse (itemsStr);
                        itemsStr = string.Empty;
                    }
                }
        Debug.Log("itemID" + targetItemID);
        Debug.Log(itemNumber);
        List<int> acquisitionNumber = Player.GetPlayer().GetAcquisitionNumber();
        // acquisitionNumber is indexed in parallel with itemID, so both lists must have the same order and
        // length.
        for (int ii = 0; ii < itemID.Count; ii++) {
            if (targetItemID == itemID[ii]) {
                Debug.Log("itemNum[ii]" + itemID[ii]);
                Debug.Log(acquisitionNumber[ii]);
            }
        }
        break;
      case (int)achieveCategoryNumber.eItemGetCount:
        achieveProgress = ((float)(Player.GetPlayer().GetItemGetCount()) / (float.Parse(achieve.Conditions))) * 100 - progress;
        break;
      case (int)achieveCategoryNumber.eOpenChest:
                achieveProgress = ((float)(Player.GetPlayer().GetOpneChestCoutn()) / (float.Parse(achieve.Conditions)))*100 - progress;
                break;
      case (int)achieveCategoryNumber.eDieTypeWind:
                achieveProgress = ((float)(Player.GetPlayer().GetDieTypeWind()) / (float.Parse(achieve.Conditions))) * 100 - progress;
                break;
      case (int)achieveCategoryNumber.ePlayCount:
                achieveProgress = ((float)(Player.GetPlayer().GetPlayCount()) / (float.Parse(achieve.Conditions)))*100 - progress;
                break;
      // Unknown categories keep achieveProgress at 0.
      default:
        Debug.Log("An invalid value has been input(無効な値が入力されています)");
        break;
    }
        // Clamps the result to the range 0–100. A negative value left after subtracting progress
        // becomes 0, and a count past its target is capped at 100.
        if (achieveProgress > 100){
            achieveProgress = 100;
        }else if (achieveProgress < 0){
            achieveProgress = 0;
        }

    return achieveProgress;
  }

    /// <summary>
    /// A struct, so reading an element of itemConbination yields a copy; its fields must be set
    /// before it is added to the list, as CheckAchieve does.
    /// </summary>
    private struct ItemCondination {
        public int id;
        public List<int> items;

        /// <summary>
        /// Fills both fields. The list is stored by reference, so later changes to the caller's
        /// list show up here.
        /// </summary>
        public void ItemConbination (int achieveID, List<int> itemIDs) {
            id = achieveID;
            items = itemIDs;
        }
    }
}
