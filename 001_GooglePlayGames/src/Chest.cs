/*
 * Serializable row of the chest table; GetChest returns all rows from Search with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class Chest {

    public int ID;
    public int ItemID;
    public int Conditions;
    public int Rate;
    //全データ取得
    public static List<Chest> GetChest()
    {
        return new TableDataManager().Search<Chest>("chest", isReverse: true);
    }


}
