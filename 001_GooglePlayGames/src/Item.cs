/*
 * Serializable row of the item table with model, rarity, category, stage, skill and
 * achievement-flag columns. GetItem finds one row by its int ID as text, and GetItemList returns
 * all rows.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class Item {
    public int ID;
    public string Name;
    public string ModelName;
    public int Rarity;
    public int CategoryID;
    public int Conditions;
    public int Incidence;
    public int StageID;
    public string Detail;
    public bool AchievementItem;
    public int SkillID;

    //ID参照但データ取得
    public static Item GetItem(int iID)
    {
        return new TableDataManager().Find<Item>("item", iID.ToString());
    }

    //全データ取得
    public static List<Item> GetItemList()
    {
        return new TableDataManager().Search<Item>("item", isReverse: true);
    }
	
}
