/*
 * Moves a pooled projectile owned by a Bowman along the x axis, spawns its visual effect, and
 * returns it to the pool when it hits a solid block. The owner supplies speed, direction, effect
 * prefab and pool index through the setters before Attack is called. Update needs Start to have
 * found the GameContoroller and a child Animation.
 */
using UnityEngine;

public class AttackObjectController : MonoBehaviour
{

    //攻撃に使用するファイルにアタッチしてあるスクリプトです

    /*/
     * 現状このクラスで使用するパラメーター
     * ・スピード
     * ・生成位置
     * ・ファイル名（特定の敵を使いたい場合はここを使用する）。
    */

    // プロパティ
    private float attackSpeed   = 0;

    private string fileName     = string.Empty;

    private int moveDirection   = 0;

    private GameObject attackEffect     = null;

    private GameObject mAttackObject    = null;
    
    private int index                   = 0;

    private Bowman parentClass;

    private GameContoroller gc = null;

    private Animation anima = null;
    
    private bool isActive = true;

    void Awake() {

    }

    void Start() {
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();

        anima = this.GetComponentInChildren<Animation>();
    }


    void Update()
    {
        if (isActive && !gc.GetIsPause())
        {
            if (!anima.isPlaying) {
                anima.Play();
            }

            // Velocity is attackSpeed times the signed direction: speed 5 with direction -1 moves
            // 5 units per second toward negative x, and direction 0 leaves it still.
            float dif = attackSpeed * moveDirection;
            this.transform.position += new Vector3(dif * Time.deltaTime, 0, 0);
        }

        // Pausing stops the animation; the branch above replays it once the game is unpaused.
        if (gc.GetIsPause()) {
            anima.Stop();
        }
    }

    public void Attack()
    {
        mAttackObject = GameObject.Instantiate(attackEffect);
        mAttackObject.transform.parent  = this.transform;
        mAttackObject.transform.position = this.transform.position;

        float rot = 0;
        // Directions of 1 or more turn the effect 180 degrees about y; zero and negative
        // directions keep the prefab's own facing.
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


    void OnTriggerEnter(Collider collision)
    {
        BlockController block = collision.GetComponent<BlockController>();

        if (block && !block.GetIsPenetration())
        {
            // Return to the owner's position raised 0.5, clear this slot by index and deactivate,
            // so the Bowman can reuse the object.
            this.gameObject.transform.position = this.gameObject.transform.parent.position;
            this.gameObject.transform.position += new Vector3(0, 0.5f, 0);
            parentClass.SetIsArrowActive(false, index);
            this.gameObject.SetActive(false);
        }
    }

    public void SetAttackSpeed( float speed )
    {
        attackSpeed = speed;
    }

    public void SetMoveDirection(int dir)
    {
        moveDirection = dir;
    }

    public void SetAttackEffect(GameObject effect){
        attackEffect = effect;
    }

    public void SetIndex(int poolIndex)
    {
        index = poolIndex;
    }

    public void SetParent(Bowman parent)
    {
        parentClass = parent;
    }

}
