/*
 * Serializable row of the obstacle table. IDs are stored as strings, yet GetObstacle takes an int
 * and converts it with ToString before calling Find.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[System.Serializable]
public class Obstacle
    {
        public string ID;
        public string Name;


        //ID参照但データ取得
        public static Obstacle GetObstacle(int iID)
        {
        return new TableDataManager().Find<Obstacle>("obstacle", iID.ToString());
       
        }

        //全データ取得
        public static List<Obstacle> GetObstacleList()
        {
        return new TableDataManager().Search<Obstacle>("obstacle", isReverse: true);
        
        }
    }
