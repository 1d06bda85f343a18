/*
 * Serializable row of the rangemagician table with direction, interval and wait times and search
 * range. It has no speed column, unlike the line and homing magician rows.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class RangeMagicianData
{
    public string ID;
    public string Direction;
	public float IntervalTime;
	public float WaitTime;
    public int SearchRange;

    //ID参照但データ取得
    public static RangeMagicianData GetRangemagicianData(string iID)
    {
        return new TableDataManager().Find<RangeMagicianData>("rangemagician", iID.ToString());
    }

    //全データ検索
    public static List<RangeMagicianData> GetRangemagicianDataList()
    {
        return new TableDataManager().Search<RangeMagicianData>("rangemagician", isReverse: true);
    }
}
