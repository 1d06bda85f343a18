/*
 * Runs one line magician. Update counts time only while unpaused and calls Fire each time it
 * reaches nextTime, so at most one shot leaves per frame. Fire keeps a pool in two parallel lists,
 * magics and isArrowActive. It reuses the first slot that SetIsArrowActive has marked false, and
 * otherwise creates and registers a new shot. SetData must run before the first Update, which
 * reads data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While the player is within SearchRange lanes, fires a pooled LineMagic along its lane in its Direction,
/// first after WaitTime and then every IntervalTime.
/// </summary>
public class LineMagician : MonoBehaviour
{
    public GameObject magic;            // 撃つ魔法（LineMagic）
    public GameObject attackEffect;     // 魔法のエフェクト

    private LineMagicianData data;
    private List<LineMagic> magics = new List<LineMagic>();
    private List<bool> isArrowActive = new List<bool>();
    private float time;
    private float nextTime;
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
            return;
        }
        time += Time.deltaTime;
        if (time >= nextTime)
        {
            // Resetting to zero instead of subtracting drops the frame's overshoot, so each period
            // lasts at least IntervalTime.
            time = 0;
            nextTime = data.IntervalTime;
            Fire();
        }
    }

    // 使っていない魔法を使い回し、なければ作る
    private void Fire()
    {
        int index = isArrowActive.IndexOf(false);
        if (index == -1)
        {
            index = magics.Count;
            LineMagic shot = Instantiate(magic).GetComponent<LineMagic>();
            shot.transform.SetParent(transform);
            // The shot is spawned half a unit above the magician and parented to it, so it starts
            // from the magician's lane.
            shot.transform.position = transform.position + new Vector3(0, 0.5f, 0);
            shot.SetAttackSpeed(data.Speed);
            shot.SetMoveDirection(data.Direction == Common.directionRight ? 1 : -1);
            shot.SetAttackEffect(attackEffect);
            shot.SetIndex(index);
            shot.SetParent(this);
            shot.Attack();
            magics.Add(shot);
            isArrowActive.Add(true);
        }
        else
        {
            isArrowActive[index] = true;
            magics[index].gameObject.SetActive(true);
        }
    }

    public void SetData(LineMagicianData lineData)
    {
        data = lineData;
        nextTime = data.WaitTime;
    }

    public void SetIsArrowActive(bool active, int index)
    {
        isArrowActive[index] = active;
    }
}
