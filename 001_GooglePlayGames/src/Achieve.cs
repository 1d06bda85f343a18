/*
 * Serializable row of the achieve table; GetAchieve reads all rows through a new TableDataManager,
 * calling Search with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class Achieve
    {
    public int ID;
    public string Name;
    public int Category;
    public string Conditions;
    public string GooglePlayID;
    public string GameCenterID;

    //全データ取得
    public static List<Achieve> GetAchieve()
    {
        return new TableDataManager().Search<Achieve>("achieve",isReverse:true);
    }
}
