/*
 * Serializable row of the instantitem table for a timed item effect, covering duration, trigger
 * count, attack setting, coin rate, back-line flag and icon number. Rows are fetched by int ID or
 * in bulk.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class InstantItem  {
    public int ID;
    public string Name;
    public string Description;
    public float EffectTime;
    public int TriggerCount;
    public int DisableAttack;
    public float CoinRate;
    public bool IsBackDeadLine;

    public int IconNum;

    //ID参照するデータ取得
    public static InstantItem GetInstantItem(int iID)
    {
        return new TableDataManager().Find<InstantItem>("instantitem", iID.ToString());
    }

    //全データ検索
    public static List<InstantItem> GetInstantItemList()
    {
        return new TableDataManager().Search<InstantItem>("instantitem", isReverse: true);
    }
}
