/*
 * Moves a pooled line-shaped spell from a LineMagician along x, shows its effect, and tracks the
 * player it touches. The owner sets speed, direction, effect prefab and index before Attack.
 * Movement waits for Start to find the GameContoroller and halts while the game is paused. Hitting
 * a solid block sends the spell back to the pool.
 */
using UnityEngine;

public class LineMagic : MonoBehaviour
{

    // 攻撃に使用するファイルにアタッチして使用するスクリプト
    // プロパティ
    private float attackSpeed = 0;      // 移動スピード

    private string fileName = string.Empty;     // 生成する攻撃モーションのファイル名（今回はないスキルです）

    private int moveDirection = 0;      // 移動するプレイヤーの方向

    private GameObject attackEffect = null;     // 攻撃モーションのオブジェクト

    private GameObject mAttackObject = null;    // 生成した攻撃モーションオブジェクトの変数


    private AudioClip hitSe;            // 攻撃する際に鳴らす攻撃ＳＥ

    private AudioSource audioSource = null;     // サウンドセッティング

    //データ
    private int index = 0;          // 親クラスに情報を渡すために持たせたり、攻撃モーションの名前などで使用する

    //親クラスを参照する変数
    private LineMagician parentClass;

    private GameCharacter player = null;    // 恐らくRoadCrossing等で、現状の位置情報が欲しい時のために必要

    private GameContoroller gc = null;

    private bool isActive = true;           // 状態保持用

    void Awake()
    {
        // サウンドは処理が重くなりそうだったので使用しない
    }

    void Start() {
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
    }


    // 移動部分
    void Update()
    {
        if (isActive && !gc.GetIsPause())       // フラグで制御
        {
            // Speed 4 with direction 1 moves 4 units per second toward positive x; direction 0
            // holds the spell in place.
            float dif = attackSpeed * moveDirection;
            this.transform.position += new Vector3(dif * Time.deltaTime, 0, 0);
        }
    }

    // 攻撃生成
    public void Attack()
    {
        mAttackObject = GameObject.Instantiate(attackEffect);
        mAttackObject.transform.parent = this.transform;
        mAttackObject.transform.position = this.transform.position;

        //方向指示
        float rot = 0;
        // Directions of 1 or more turn the effect 180 degrees about y; other directions keep the
        // prefab's own facing.
        if (moveDirection >= 1)
        {
            rot = 180;
        }
        else
        {
            rot = 0;
        }
        mAttackObject.transform.rotation = Quaternion.Euler(0, rot, 0);
    }

    // 衝突判定のオン・トリガー
    void OnTriggerEnter(Collider collision)
    {
        // ブロックにヒットしている場合のフラグ制御
        BlockController block = collision.GetComponent<BlockController>();
        if (block && !block.GetIsPenetration())
        {
            // The spell goes back to its owner's position raised 0.5, its slot index is freed for
            // reuse, and it is then deactivated.
            this.gameObject.transform.position = this.gameObject.transform.parent.position;
            this.gameObject.transform.position += new Vector3(0, 0.5f, 0);
            parentClass.SetIsArrowActive(false, index);
            this.gameObject.SetActive(false);
        }

        // プレイヤーリストが残っている場合、消してあげるためのヌルポ回避処理
        if (player != null)
        {
            player.RemoveLineMagi();
            player = null;
        }

        // プレイヤーに衝突している場合の処理
        if (collision.name == "Player")
        {
            player = collision.GetComponentInChildren<GameCharacter>();
        }
    }



    // ---------------------------------------
    // 
    // プロパティ
    // 
    // ---------------------------------------

    public void SetAttackSpeed(float speed)
    {
        attackSpeed = speed;
    }

    public void SetMoveDirection(int dir)
    {
        moveDirection = dir;
    }

    public void SetAttackEffect(GameObject obj)
    {
        attackEffect = obj;
    }

    public void SetIndex(int num)
    {
        index = num;
    }

    public void SetParent(LineMagician parent)
    {
        parentClass = parent;
    }

}
