/*
 * Runs one homing magician. Update counts time only while the game is unpaused and calls Fire each
 * time it reaches nextTime: first WaitTime after the player comes in range, then every
 * IntervalTime. Fire keeps a pool in two parallel lists, magics and isMagicActive, with one index
 * per shot. It reuses a slot only after SetIsMagicActive marks it false. SetData must be called
 * before the first Update, because Update reads data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While the player is within SearchRange lanes, fires a pooled HomingMagic, first after WaitTime and then every
/// IntervalTime; the shot turns toward the player at up to AngleLimit degrees a second for HomingTimeLimit seconds.
/// </summary>
public class HomingMagician : MonoBehaviour
{
    public GameObject magic;            // 撃つ魔法（HomingMagic）
    public GameObject attackEffect;     // 追尾中のエフェクト
    public GameObject attackEffect02;   // 追尾が終わった後のエフェクト
    /// <summary>
    /// This is read only when a shot is created and handed to it through SetDestoryPos.
    /// </summary>
    public float destroyPos = 20;       // 魔法が戻るX座標（左右対称）

    private HomingMagicianData data;
    private List<HomingMagic> magics = new List<HomingMagic>();
    private List<bool> isMagicActive = new List<bool>();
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
            // Leaving range cancels the countdown, so a player who steps back in waits the full
            // WaitTime again.
            return;
        }
        time += Time.deltaTime;
        if (time >= nextTime)
        {
            time = 0;
            nextTime = data.IntervalTime;
            Fire();
        }
    }

    // 使っていない魔法を使い回し、なければ作る（プレイヤーに当たった魔法は消えるので使い回さない）
    private void Fire()
    {
        int index = isMagicActive.IndexOf(false);
        HomingMagic shot;
        if (index == -1)
        {
            // The new shot's index equals its position in both lists, since both get one entry
            // here.
            index = magics.Count;
            shot = Instantiate(magic).GetComponent<HomingMagic>();
            shot.transform.SetParent(transform);
            shot.transform.position = transform.position + new Vector3(0, 0.5f, 0);
            shot.SetSpeed(data.Speed);
            shot.SetRotSpeed(data.AngleLimit);
            shot.SetLimitTime(data.HomingTimeLimit);
            shot.SetMoveDirection(data.Direction == Common.directionRight ? 1 : -1);
            shot.SetAttackEffect(attackEffect);
            shot.SetAttackEffect02(attackEffect02);
            shot.SetDestoryPos(destroyPos);
            shot.SetIndex(index);
            shot.SetParent(this);
            magics.Add(shot);
            isMagicActive.Add(true);
        }
        else
        {
            shot = magics[index];
            isMagicActive[index] = true;
            shot.gameObject.SetActive(true);
        }
        // Attack is called for new and reused shots alike; a reused shot is reactivated first.
        shot.Attack();
    }

    public void SetData(HomingMagicianData homingData)
    {
        data = homingData;
        nextTime = data.WaitTime;
    }

    public void SetIsMagicActive(bool active, int index)
    {
        isMagicActive[index] = active;
    }
}
