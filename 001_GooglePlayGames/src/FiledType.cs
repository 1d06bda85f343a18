/*
 * Serializable row of the fieldtype table. Its ID field is a string, while GetFiledType takes an
 * int and passes it to Find as text.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class FiledType  {

    public string ID;
    public string Name;

    //ID参照但データ取得
    public static FiledType GetFiledType(int iID)
    {
        return new TableDataManager().Find<FiledType>("fieldtype", iID.ToString());
    }

    //全データ取得
    public static List<FiledType> GetFiledTypeList()
    {
        return new TableDataManager().Search<FiledType>("fieldtype", isReverse: true);
    }
}
