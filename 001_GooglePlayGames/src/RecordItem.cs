/*
 * Serializable row of the recorditem table. Its ID field is an int, but GetRecordItemData takes a
 * string key and passes it to Find.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class RecordItem {
    public int ID;
    public int ItemID;
    public int Acquisition;

    //ID参照但データ取得
    public static RecordItem GetRecordItemData(string iID)
    {
        return new TableDataManager().Find<RecordItem>("recorditem", iID.ToString());
    }

    //全データ検索
    public static List<RecordItem> GetRecordItemDataList()
    {
        return new TableDataManager().Search<RecordItem>("recorditem", isReverse: true);
    }
}
