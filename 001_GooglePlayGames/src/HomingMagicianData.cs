 /*
  * Serializable row of the homingmagician table; it adds an angle limit and a homing time limit to
  * the timing, speed and search-range values.
  */
 using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class HomingMagicianData {
    public string ID;
    public string Direction;
    public float IntervalTime;
    public float WaitTime;
    public float Speed;
    public float AngleLimit;
    public float HomingTimeLimit;
    public int SearchRange;
    /// <summary>
    /// Looks a row up by string ID through a fresh TableDataManager, so calls here share no state.
    /// </summary>
    public static HomingMagicianData GetHomingmagicianData(string iID)
    {
        return new TableDataManager().Find<HomingMagicianData>("homingmagician", iID.ToString());
    }

    //全データ検索
    public static List<HomingMagicianData> GetHomingmagicianDataList()
    {
        return new TableDataManager().Search<HomingMagicianData>("homingmagician", isReverse: true);
    }
}
