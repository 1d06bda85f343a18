/*
 * Serializable row of the character table; GetCharacter turns the int ID into text and looks the
 * row up with Find.
 */
using UnityEngine;
using EvvaRio;

[System.Serializable]
public class Character {
    public int ID;
    public string ModelName;
    /// <summary>
    /// ID参照データ取得
    /// </summary>
    /// <param name="iID"></param>
    /// <returns></returns>
    public static Character GetCharacter(int iID)
    {
        return new TableDataManager().Find<Character>("character", iID.ToString());
    }
}
