/*
 * Serializable row of the linemagician table with direction, interval and wait times, speed and
 * search range. It is keyed by a string ID that GetLinemagicianData passes through to Find.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class LineMagicianData {
    public string ID;
    public string Direction;
    public float IntervalTime;
    public float WaitTime;
    public float Speed;

    public int SearchRange;

    //ID参照但データ取得
    public static LineMagicianData GetLinemagicianData(string iID)
    {
        return new TableDataManager().Find<LineMagicianData>("linemagician", iID.ToString());
    }

    //全データ検索
    public static List<LineMagicianData> GetLinemagicianDataList()
    {
        return new TableDataManager().Search<LineMagicianData>("linemagician", isReverse: true);
    }
}
