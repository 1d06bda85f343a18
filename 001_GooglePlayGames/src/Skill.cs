/*
 * Serializable row of the skill table describing unlock cost, triggers, attack setting, score and
 * coin bonuses, rarity adjustments and a picking permission. Lookups go through TableDataManager
 * by int ID or in bulk.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class Skill  {
    public int ID;
    public string Name;
    public string Description;
    public int OpenCoin;
    public int TriggerCount;
    public int DisableAttack;
    public float ScoreBonusRate;
    public float CoinRate;
    public int CoinRateConditions;
    public string DeleteRarity;
    public string IncidenceUpRarity;
    public float IncidenceUpRate;
    public bool CanPicking;

    public int IconNum;

    /// <summary>
    /// Assigns every field, so a Skill made with new Skill() has empty strings instead of null, and
    /// zero or false everywhere else.
    /// </summary>
    public Skill()
    {
        ID = 0;
        Name = string.Empty;
        Description = string.Empty;
        OpenCoin = 0;
        TriggerCount = 0;
        DisableAttack = 0;
        ScoreBonusRate = 0.0f;
        CoinRate = 0.0f;
        CoinRateConditions = 0;
        DeleteRarity = string.Empty;
        IncidenceUpRarity = string.Empty;
        IncidenceUpRate = 0.0f;
        CanPicking = false;
        IconNum = 0;
    }
    //ID参照但データ取得
    public static Skill GetSkill(int iID)
    {
        return new TableDataManager().Find<Skill>("skill", iID.ToString());
    }

    //全データ取得
    public static List<Skill> GetSkillList()
    {
        return new TableDataManager().Search<Skill>("skill", isReverse: true);
    }
}
