/*
 * Row type of the deathtypcomment table, declared as a MonoBehaviour subclass. One method finds a
 * row by its int ID as text, and the other returns all rows with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;
[System.Serializable]
public class DeathtypeComment : MonoBehaviour {
    public int ID;
    public int DeathID;
    public string Comment;

    //ID参照但データ取得
    public static DeathtypeComment GetDeathtypeComment(int iID)
    {
        return new TableDataManager().Find<DeathtypeComment>("deathtypcomment", iID.ToString());

    }
    //全データ取得
    public static List<DeathtypeComment> GetDeathtypeCommentList()
    {
        return new TableDataManager().Search<DeathtypeComment>("deathtypcomment", isReverse: true);

    }
}
