/*
 * Serializable row of the lanedata table with a name and an integer length. GetLane finds one row
 * by int ID, and GetLaneList returns all rows.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class LaneData {
    public int ID;
    public string Name;
    public int Length;

    //ID参照但データ取得
    public static LaneData GetLane(int iID)
    {
        return new TableDataManager().Find<LaneData>("lanedata", iID.ToString());
       
    }
    //全データ検索
    public static List<LaneData> GetLaneList()
    {
        return new TableDataManager().Search<LaneData>("lanedata", isReverse: true);
    }
}
