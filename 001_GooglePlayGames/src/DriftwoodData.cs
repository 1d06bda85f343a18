/*
 * Serializable row of the driftwood table giving direction, speed and spawn interval. Rows are
 * fetched singly by an int ID converted with ToString, or all at once.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class DriftwoodData {
    public int ID;
    public string Direction;
    public float Speed;
    public float SpawnInterval;

    //ID参照但データ取得
    public static DriftwoodData GetDriftwoodData(int iID)
    {
        return new TableDataManager().Find<DriftwoodData>("driftwood", iID.ToString());
    }

    //全データ取得
    public static List<DriftwoodData> GetDriftwoodDataList()
    {
        return new TableDataManager().Search<DriftwoodData>("driftwood", isReverse: true);
    }
}
