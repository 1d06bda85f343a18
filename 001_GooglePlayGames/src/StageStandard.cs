/*
 * Same columns as Stage but bound to the stage_standard table. GatStageList passes isReverse true
 * where Stage's list call passes false.
 */
using UnityEngine;
using EvvaRio;
using System.Collections.Generic;

[System.Serializable]
public class StageStandard
{
    public int ID;
    public int Open;
    public int Exclusion;
    public string FloorObjects;
    
	//ID参照するデータ取得
	public static StageStandard GetStage(int iID)
	{
        return new TableDataManager().Find<StageStandard>("stage_standard", iID.ToString());
	}
	
	//全データ検索
	public static List<StageStandard> GatStageList()
	{
        return new TableDataManager().Search<StageStandard>("stage_standard", isReverse: true);
	}
}
