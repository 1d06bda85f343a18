/*
 * Runs one bowman. Update advances a timer only while the game is unpaused, and each time the
 * timer runs out, Fire takes an arrow from a pool. The pool is two parallel lists, arrows and
 * isArrowActive, where the same index names the same arrow. A slot can be reused only after
 * SetIsArrowActive marks it false. SetData must run before the first Update, since Update reads
 * data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While the player is within SearchRange lanes, shoots bursts of FireNumber pooled arrows along its lane in its
/// Direction, FierIntervalTime apart; the first burst after WaitTime, the next ones IntervalTime after a burst.
/// </summary>
public class Bowman : MonoBehaviour
{
    public GameObject arrow;            // 撃つ矢（AttackObjectController）
    public GameObject attackEffect;     // 矢のエフェクト

    private BowmanData data;
    /// <summary>
    /// This list only grows. Each arrow stays at the index passed to its SetIndex, so slots never
    /// shift.
    /// </summary>
    private List<AttackObjectController> arrows = new List<AttackObjectController>();
    private List<bool> isArrowActive = new List<bool>();
    private float time;
    private float nextTime;
    private int fireCount;              // 連射中に撃った数
    private Transform player;
    private GameContoroller gc;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
    }

    void Update()
    {
        if (gc.GetIsPause())
        {
            return;
        }
        // 索敵範囲の外では待ち時間からやり直す
        if (Mathf.Abs(player.position.z - transform.position.z) > data.SearchRange * Common.spaceSize)
        {
            time = 0;
            nextTime = data.WaitTime;
            fireCount = 0;
            return;
        }
        time += Time.deltaTime;
        if (time >= nextTime)
        {
            time = 0;
            Fire();
            // Example: with FireNumber 3, shots leave at WaitTime and then twice more
            // FierIntervalTime apart. The third shot resets fireCount, and the next wait is
            // IntervalTime.
            fireCount++;
            nextTime = data.FierIntervalTime;
            if (fireCount >= data.FireNumber)
            {
                fireCount = 0;
                nextTime = data.IntervalTime;
            }
        }
    }

    // 使っていない矢を使い回し、なければ作る
    private void Fire()
    {
        // This finds the first free slot. It is -1 when every arrow is still flying, and then a
        // new arrow is made.
        int index = isArrowActive.IndexOf(false);
        if (index == -1)
        {
            index = arrows.Count;
            AttackObjectController shot = Instantiate(arrow).GetComponent<AttackObjectController>();
            shot.transform.SetParent(transform);
            shot.transform.position = transform.position + new Vector3(0, 0.5f, 0);
            shot.SetAttackSpeed(data.Speed);
            // Any Direction other than right sends the arrow toward -x.
            shot.SetMoveDirection(data.Direction == Common.directionRight ? 1 : -1);
            shot.SetAttackEffect(attackEffect);
            shot.SetIndex(index);
            shot.SetParent(this);
            shot.Attack();
            arrows.Add(shot);
            isArrowActive.Add(true);
        }
        else
        {
            isArrowActive[index] = true;
            arrows[index].gameObject.SetActive(true);
        }
    }

    public void SetData(BowmanData bowData)
    {
        data = bowData;
        nextTime = data.WaitTime;
    }

    public void SetIsArrowActive(bool active, int index)
    {
        isArrowActive[index] = active;
    }
}
