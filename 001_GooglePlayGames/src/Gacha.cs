/*
 * Serializable row of the gacha table pairing an item ID with a rate; GetGacha returns all rows.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class Gacha {

    public int ID;
    public int ItemID;
    public int Rate;
    //全データ取得
    public static List<Gacha> GetGacha()
    {
        return new TableDataManager().Search<Gacha>("gacha", isReverse: true);
    }
}
