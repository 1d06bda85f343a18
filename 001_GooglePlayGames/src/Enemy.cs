/*
 * Serializable row of the enemy table with a name and a model name. GetEnemy finds one row by its
 * int ID as text, and GetEnemyList returns all rows with isReverse true.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class Enemy
    {
        public int ID;
        public string Name;
        public string ModelName;


        //ID参照但データ取得
        public static Enemy GetEnemy(int iID)
        {
        return new TableDataManager().Find<Enemy>("enemy", iID.ToString());
       
        }

        //全データ取得
        public static List<Enemy> GetEnemyList()
        {
        return new TableDataManager().Search<Enemy>("enemy", isReverse: true);
        
        }
    }
