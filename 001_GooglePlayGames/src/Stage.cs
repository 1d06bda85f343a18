/*
 * Stage rows read from a table whose name the caller passes in. The list call uses isReverse
 * false, unlike StageStandard, which uses true on its fixed table.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class Stage {

    public int ID;
    public int Open;
    public int Exclusion;
    public string FloorObjects;

    //ID参照するデータ取得
    public static Stage GetStage(string fileName, int iID)
    {
        return new TableDataManager().Find<Stage>(fileName, iID.ToString());
    }

    //全データ検索
    public static List<Stage> GatStageList(string fileName)
    {
        return new TableDataManager().Search<Stage>(fileName, isReverse: false);
    }
}
