/*
 * Serializable ID-and-name row of the achievecategory table; GetAchieveCategory returns all rows
 * from Search with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class AchieveCategory
    {
    public int ID;
    public string Name;
    //全データ取得
    public static List<AchieveCategory> GetAchieveCategory()
    {
        return new TableDataManager().Search<AchieveCategory>("achievecategory", isReverse:true);
    }
}
