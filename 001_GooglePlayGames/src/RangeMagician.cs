using UnityEngine;

/// <summary>
/// While the player is within SearchRange lanes, its Magic attack spots (children, laid out toward +x and mirrored for
/// Direction "left") show the warning, then strike warningTime later; first after WaitTime, then every IntervalTime.
/// </summary>
public class RangeMagician : MonoBehaviour
{
    public GameObject effect;           // 攻撃エフェクト
    public GameObject square;           // 予兆の魔法陣
    public AudioClip attackSE;          // 攻撃音
    public float warningTime = 1.0f;    // 予兆から攻撃までの時間
    public float attackTime = 0.5f;     // 攻撃判定が出ている時間

    private RangeMagicianData data;
    private Magic[] spots;
    private bool isWarning;
    private float time;
    private float nextTime;
    private Transform player;
    private GameContoroller gc;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
        if (data.Direction == Common.directionLeft)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        spots = GetComponentsInChildren<Magic>();
        foreach (Magic spot in spots)
        {
            spot.SetEffect(effect);
            spot.SetSquare(square);
            spot.SetLimitTime(attackTime);
            spot.SetClip(attackSE);
        }
    }

    void Update()
    {
        if (gc.GetIsPause())
        {
            return;
        }
        // 索敵範囲の外では待ち時間からやり直す（予兆を出した後は攻撃まで続ける）
        if (!isWarning && Mathf.Abs(player.position.z - transform.position.z) > data.SearchRange * Common.spaceSize)
        {
            time = 0;
            nextTime = data.WaitTime;
            return;
        }
        time += Time.deltaTime;
        if (time >= nextTime)
        {
            time = 0;
            isWarning = !isWarning;
            nextTime = isWarning ? warningTime : data.IntervalTime;
            foreach (Magic spot in spots)
            {
                if (isWarning)
                {
                    spot.Warning();
                }
                else
                {
                    spot.Attack();
                }
            }
        }
    }

    public void SetData(RangeMagicianData rangeData)
    {
        data = rangeData;
        nextTime = data.WaitTime;
    }
}
