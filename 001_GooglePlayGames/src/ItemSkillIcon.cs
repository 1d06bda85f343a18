/*
 * Serializable row of the itemskillicon table holding name, effect, end-effect and icon strings.
 * Rows are found singly by an int ID as text, or all at once.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class ItemSkillIcon {

    public int ID;
    public string Name;
    public string Effect;
    public string EndEffect;
    public string Icon;

    //ID参照但データ取得
    public static ItemSkillIcon GetItemSkillIcon(int iID)
    {
        return new TableDataManager().Find<ItemSkillIcon>("itemskillicon", iID.ToString());

    }
    //全データ取得
    public static List<ItemSkillIcon> GetItemSkillIconList()
    {
        return new TableDataManager().Search<ItemSkillIcon>("itemskillicon", isReverse: true);
    }
}
