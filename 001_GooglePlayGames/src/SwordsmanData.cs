/*
 * Serializable row of the swordsman table with interval and wait times plus a prefab name, looked
 * up by string ID or returned as a full list with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class SwordsmanData  {
    public string ID;
    public float IntervalTime;
    public float WaitTime;
    public string Prefab;


    //ID参照但データ取得
    public static SwordsmanData GetSwordsmanData(string iID)
    {
        return new TableDataManager().Find<SwordsmanData>("swordsman", iID.ToString());

    }

    //全データ取得
    public static List<SwordsmanData> GetSwordsmanDataList()
    {
        return new TableDataManager().Search<SwordsmanData>("swordsman", isReverse: true);

    }
}
