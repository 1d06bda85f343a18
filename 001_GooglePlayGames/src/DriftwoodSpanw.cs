/*
 * Picks one drift pattern for the river from DriftwoodData, then keeps a pool of logs flowing
 * across it. Start shuffles the data with the player's saved river seed and avoids a speed too
 * close to the previous river's. It records the chosen speed, direction and index on the player,
 * then places initialSpawn logs already spread along the course. Update then spawns a log at the
 * spawner every interval, reusing a slot freed through SetIsActive or instantiating a new one.
 * woodObject and isActive are parallel lists indexed by each log's pool index.
 */
using System.Collections.Generic;
using UnityEngine;


public class DriftwoodSpanw : MonoBehaviour
{
    public GameObject wood;        //流木
    public int initialSpawn = 3;    //流木数
    public RiverScroll scroll;
    /// <summary>
    /// Smallest allowed gap between this river's speed and the previous river's; a candidate closer
    /// than this is skipped.
    /// </summary>
    public float critetiaDifference = 0.5f;
    private List<GameObject> woodObject = new List<GameObject>();
    private List<bool> isActive = new List<bool>();
    private List<DriftwoodData> woodData = new List<DriftwoodData>();

    private float time;
    private float intervalRand;     //判定間隔調整
    /// <summary>
    /// Seconds to wait before the next spawn; Start first uses it to accumulate the spacing of the
    /// pre-placed logs, starting from the field's default of zero.
    /// </summary>
    private float interval;         //判定間隔

    private float speed;        //速度

    DriftwoodData data;

    private GameContoroller gc;

    // Use this for initialization
    void Start()
    {
        intervalRand = 0;
        time = 0;

        //データをリストに入れる
        woodData = DriftwoodData.GetDriftwoodDataList();

        //現在のシードキー作成
        var randomNum = new System.Random(EvvaRio.Player.GetPlayer().GetRiverSeed() + (int)Time.time);
        // Next(Count) yields 0 to Count-1; with an empty data list the later read of
        // woodData[index] fails, so the list needs at least one entry.
        var index = randomNum.Next(woodData.Count);

        //データをシャッフル
        var shuffleRandom = new System.Random(EvvaRio.Player.GetPlayer().GetRiverSeed());
        // Fisher-Yates shuffle seeded only by the river seed, so the same seed always gives the
        // same order.
        int n = woodData.Count;
        while (n > 1)
        {
            n--;
            int k = shuffleRandom.Next(n + 1);
            var tmp = woodData[k];
            woodData[k] = woodData[n];
            woodData[n] = tmp;
        }
        //データからランダムで取ってきた値が前のデータと近い数値なら
        //次のデータを用意（一巡しても無ければ最初のデータのまま）
        int tries = 0;
        // Steps forward with wrap-around past entries whose speed is within critetiaDifference of
        // the previous one, checking at most Count times. For example, previous speed 2.0 and
        // candidate 2.3 differ by 0.3, which is under 0.5, so the next entry is tried. If every
        // entry is too close, Count steps bring index back to where it started.
        while (tries++ < woodData.Count && System.Math.Abs(woodData[index].Speed - EvvaRio.Player.GetPlayer().GetBeforeSpeed()) < critetiaDifference)
        {
            index++;
            if(index == woodData.Count)
            {
                index = 0;
            }
        }


        //速度のデータを取得
        data = woodData[index];

        //前のデータに値を入れる
        EvvaRio.Player.GetPlayer().SetBeforeSpeed(data.Speed);
        EvvaRio.Player.GetPlayer().SetBeforeDirection(data.Direction);

        //シードを保存
        EvvaRio.Player.GetPlayer().SetRiverSeed(index);

        //速度を取得
        speed = data.Speed;

        //方向取得
        if(data.Direction == Common.directionLeft)
        {
            // For a left-flowing river the parent turns 180 degrees about Y, the log speed is
            // negated and the texture scroll is reversed, so logs and water move the same way.
            transform.parent.gameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
            speed = -speed;
            scroll.SetDirection(-1);
        }

        Debug.Log("wood speed  " + data.Speed + " " + data.Direction);
                
        // Pre-places logs as though they had spawned earlier. interval grows by SpawnInterval plus
        // a random 0 to 1 each time, and each log is offset by interval times speed. With
        // SpawnInterval 2, draws of 0.3 and 0.5 and speed 1.5, the first two logs sit 3.45 and 7.2
        // units out.
        for (int i = 0; i < initialSpawn; i++)
        {
            var compWood = Instantiate(wood);
            intervalRand = (float)randomNum.NextDouble();
            interval += data.SpawnInterval + intervalRand;
            compWood.transform.parent = transform;
            compWood.transform.position = transform.position;
            compWood.transform.position += new Vector3(interval * speed, 0, 0);
            
            var WoodScript = compWood.GetComponent<Driftwood>();
            WoodScript.SetSpeed(speed);
            // The index is the log's position in woodObject, which Driftwood later passes back to
            // SetIsActive.
            WoodScript.SetIndex(woodObject.Count);
            WoodScript.SetParent(this);
            woodObject.Add(compWood);
            isActive.Add(true);
        }

        // Reset so the first timed spawn comes after one plain SpawnInterval.
        interval = data.SpawnInterval;

        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
    }

    // Update is called once per frame
    void Update()
    {
        //フラグが立ってないなら進む
        if (!gc.GetIsPause())
        {
            time += Time.deltaTime;

            if (time >= interval)
            {
                var randomNum = new System.Random(EvvaRio.Player.GetPlayer().GetRiverSeed() + (int)Time.time);
                //生成可能なゲームオブジェクトを探す
                //回転対応
                int index = 0;
                bool hasFreeLog = false;

                // Takes the first free slot, so the lowest freed index is reused first.
                for (int i = 0; i < woodObject.Count; i++)
                {
                    if (!isActive[i])
                    {
                        index = i;
                        hasFreeLog = true;
                        break;
                    }
                }
                // A free slot whose object has been destroyed compares equal to null, so a new log
                // is created instead.
                if (hasFreeLog && woodObject[index] != null)
                {
                    woodObject[index].SetActive(true);
                    isActive[index] = true;
                    woodObject[index].transform.position = transform.position;
                }
                else
                {
                    //新たにゲームオブジェクトを生成する
                    var obj = Instantiate(wood);
                    obj.transform.parent = transform;
                    obj.transform.position = transform.position;
                    var woodScript = obj.GetComponent<Driftwood>();
                    woodScript.SetSpeed(speed);
                    // Appended at index Count, which keeps woodObject, isActive and each log's own
                    // index aligned.
                    woodScript.SetIndex(woodObject.Count);
                    woodScript.SetParent(this);
                    woodObject.Add(obj);
                    isActive.Add(true);
                }

                
                intervalRand = (float)randomNum.NextDouble();
                // NextDouble returns a value in [0,1), so the int cast stores 0 as the river seed.
                EvvaRio.Player.GetPlayer().SetRiverSeed((int)intervalRand);
                // The next wait is SpawnInterval plus less than one extra second.
                interval = data.SpawnInterval + intervalRand;
                time = 0;
            }
        }
        
    }

    /// <summary>
    /// 見えなくなったらフラグをFalseにして再利用できるようにする
    /// </summary>
    /// <param name="index"></param>
    /// <param name="active"></param>
    public void SetIsActive(int index, bool active)
    {
        // An index past the end only logs an error and leaves the pool unchanged.
        if (index >= isActive.Count)
        {
            Debug.LogError("not find index");
            return;
        }
        isActive[index] = active;
    }
}
