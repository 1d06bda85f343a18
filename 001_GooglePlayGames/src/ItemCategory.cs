/*
 * Serializable row of the itemcategory table. GetItemCotegory finds one row by its int ID
 * converted to text, and GetItemCategoryList returns every row with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class ItemCategory {
    public int ID;
    public string Category;
    public string Name;

    //ID参照但データ取得
    public static ItemCategory GetItemCotegory(int iID)
    {
        return new TableDataManager().Find<ItemCategory>("itemcategory", iID.ToString());
        
    }
    //全データ取得
    public static List<ItemCategory> GetItemCategoryList()
    {
        return new TableDataManager().Search<ItemCategory>("itemcategory",isReverse:true);
       
    }
}
