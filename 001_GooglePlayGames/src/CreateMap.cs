using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// Builds the run on "Floors" from the stage table named by the game mode ("stage" / "stage_standard", read as Stage).
/// Each row is drawn with the enemy seed among the rows whose Open <= the lane number it starts at (the score there)
/// and, unless Exclusion is 0, lane number < Exclusion. FloorObjects: lanes front to back (toward +z) separated by '/'; a lane is a
/// fieldtype ID, optionally followed by ':' and comma-separated "cell=token" (cell 0 at Common.leftEndPosition,
/// Common.spaceSize apart, within Common.laneWidth). A token is a Common key matched as a whole string (co coin, i item,
/// ch chest, in instant item, l lotus) or an ID of the obstacle, linemagician, rangemagician, homingmagician, swordsman
/// or bowman table (IDs distinct across them). Example: "1/2:3=ob1,15=co/3:12=l".
/// </summary>
public class CreateMap : MonoBehaviour
{
    public int coinIncidence = 100;     // コインの出現率（％）
    public int createDistance = 15;     // プレイヤーの前に作っておくレーン数

    private List<Stage> stages;
    private int laneCount;              // 作ったレーン数（次のレーン番号）
    private Transform player;

    void Start()
    {
        stages = Stage.GatStageList(Player.GetPlayer().GetGameMode());
        player = GameObject.Find("Player").transform;
        Extend();
    }

    void Update()
    {
        Extend();
    }

    public int GetCoinIncidence()
    {
        return coinIncidence;
    }

    // 前方のレーンを足す
    private void Extend()
    {
        while (transform.position.z + laneCount * Common.spaceSize < player.position.z + createDistance * Common.spaceSize)
        {
            List<Stage> open = stages.FindAll(s => s.Open <= laneCount && (s.Exclusion == 0 || laneCount < s.Exclusion));
            System.Random random = new System.Random(Player.GetPlayer().GetEnemyRandSeed() + (int)Time.time);
            int index = random.Next(open.Count);
            Player.GetPlayer().SetEnemyRandSeed(index);
            foreach (string lane in open[index].FloorObjects.Split('/'))
            {
                CreateLane(lane);
            }
        }
    }

    private void CreateLane(string lane)
    {
        string[] field = lane.Split(':');
        GameObject laneObj = new GameObject("Lane");
        laneObj.transform.SetParent(transform);
        laneObj.transform.position = new Vector3(0, 0, transform.position.z + laneCount * Common.spaceSize);
        GameObject floor = Instantiate(Resources.Load(Common.floorsPath + FiledType.GetFiledType(int.Parse(field[0])).Name) as GameObject);
        floor.transform.SetParent(laneObj.transform, false);
        laneCount++;
        if (field.Length < 2)
        {
            return;
        }
        foreach (string put in field[1].Split(','))
        {
            string[] cell = put.Split('=');
            Put(cell[1], laneObj.transform.position + new Vector3(Common.leftEndPosition + int.Parse(cell[0]) * Common.spaceSize, 0, 0), laneObj.transform);
        }
    }

    // トークン一つを置く（レーンの子にする。川の床は向きで回転するので床の子にはしない）
    private void Put(string token, Vector3 pos, Transform parent)
    {
        List<Vector3> posList = new List<Vector3> { pos };
        string[] keys = { Common.coinKey, Common.itemKey, Common.chestKey, Common.instantKey, Common.lotusKey };
        string[] paths = { Common.obstaclePath + "Coin", Common.obstaclePath + "ItemObject", Common.obstaclePath + "Chest",
            Common.obstaclePath + "InstantItem", Common.riverPath + "Lotus" };
        int key = System.Array.IndexOf(keys, token);
        if (key != -1)
        {
            FloorBlockLodaer.InstanceAsync(new List<GameObject> { Resources.Load(paths[key]) as GameObject }, posList, parent);
            return;
        }
        Obstacle obstacle = Obstacle.GetObstacleList().Find(o => o.ID == token);
        if (obstacle != null)
        {
            ObstacleLoader.InstanceAsync(new List<Obstacle> { obstacle }, posList, Resources.Load(Common.obstaclePath + "Obstacle") as GameObject, parent);
            return;
        }
        LineMagicianData line = LineMagicianData.GetLinemagicianData(token);
        if (line != null)
        {
            LineMagicianLoader.InstanceAsync(new List<LineMagicianData> { line }, posList, LoadEnemy("linemagician"), parent);
            return;
        }
        RangeMagicianData range = RangeMagicianData.GetRangemagicianData(token);
        if (range != null)
        {
            RangeMagicianLoader.InstanceAsync(new List<RangeMagicianData> { range }, posList, LoadEnemy("rangemagician"), parent);
            return;
        }
        HomingMagicianData homing = HomingMagicianData.GetHomingmagicianData(token);
        if (homing != null)
        {
            HomingMagicianLoader.InstanceAsync(new List<HomingMagicianData> { homing }, posList, LoadEnemy("homingmagician"), parent);
            return;
        }
        SwordsmanData sword = SwordsmanData.GetSwordsmanData(token);
        if (sword != null)
        {
            SwordsmanLoader.InstanceAsync(new List<SwordsmanData> { sword }, posList,
                new List<GameObject> { Resources.Load(Common.enemyPrefabPath + sword.Prefab) as GameObject }, parent);
            return;
        }
        BowmanData bow = BowmanData.GetBowmanData(token);
        if (bow != null)
        {
            // 弓兵にはローダーがないのでここで生成する
            GameObject obj = Instantiate(LoadEnemy("bowman"));
            obj.transform.SetParent(parent);
            obj.transform.position = pos;
            obj.GetComponent<Bowman>().SetData(bow);
        }
    }

    // enemy テーブルの Name は敵のデータテーブル名
    private GameObject LoadEnemy(string name)
    {
        return Resources.Load(Common.enemyPrefabPath + Enemy.GetEnemyList().Find(e => e.Name == name).ModelName) as GameObject;
    }
}
