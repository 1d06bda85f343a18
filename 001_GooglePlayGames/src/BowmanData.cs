/*
 * Serializable row of the bowman table, holding timing, speed, fire-count and search-range values,
 * read by string ID or in bulk.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class BowmanData {

    public string ID;
    public string Direction;
    public float IntervalTime;
    public float WaitTime;
    public float Speed;
    public int FireNumber;
    public float FierIntervalTime;
    public int SearchRange;

    //ID参照但データ取得
    public static BowmanData GetBowmanData(string iID)
    {
        // The given ID string is the lookup key, and a null iID throws before Find is reached.
        return new TableDataManager().Find<BowmanData>("bowman", iID.ToString());
    }

    //全データ取得
    public static List<BowmanData> GetBowmanDataList()
    {
        return new TableDataManager().Search<BowmanData>("bowman", isReverse: true);
    }
}
