/*
 * Drives a pooled homing spell fired by a HomingMagician. It turns toward the object named
 * "Player" at a limited rate for limitTime seconds, then keeps flying in its last direction, and
 * returns to its owner's pool once it leaves the x range set by SetDestoryPos. The owner sets
 * speed, turn rate, limit time, effect prefabs, index and bounds through the setters before
 * Attack. Attack shows the first effect, aims straight at the player and hands limitTime to the
 * player's GameCharacter; hitting the player destroys the spell instead of pooling it.
 */
using UnityEngine;

public class HomingMagic : MonoBehaviour
{
    float speed;		//スピード
    float rotSpeed;		//回転速度
    float limitTime;	//計測時間
    float nowTime;		//currentTime
    float destoryPosX;

    //追跡対象
    Transform target = null;
    int moveDirection = 0;

    private GameObject attackEffect = null;
    private GameObject attackEffect02 = null;

    //親クラスに情報を渡すために持たせます
    private HomingMagician parentClass = null;
    private int index = 0;

    //動きの情報を保持するためにあります
    private Vector3 move;

    //攻撃エフェクト
    private GameObject mAttackObject = null;

    private GameCharacter player = null;
    private GameContoroller gc = null;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<GameCharacter>();
        target = GameObject.Find("Player").transform;
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();

        AudioSource audioSource = this.gameObject.GetComponent<AudioSource>();
        audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
    }

    public void Attack() {
        // Start may not have run yet when Attack is called, so the player references are looked up
        // again here.
        if (player == null || target == null) {
            player = GameObject.Find("Player").GetComponent<GameCharacter>();
            target = GameObject.Find("Player").transform;
        }

        if(player != null && target!= null){

            mAttackObject = GameObject.Instantiate(attackEffect);
            mAttackObject.transform.parent = this.transform;
            mAttackObject.transform.position = this.transform.position;

            float rot = 0;
            if (moveDirection >= 1)
            {
                rot = 180;
            }
            else
            {
                rot = 0;
            }
            mAttackObject.transform.rotation = Quaternion.Euler(0, rot, 0);

            Vector3 relativePos = target.position - this.transform.position;
            Quaternion rotation = Quaternion.LookRotation(relativePos);

            this.transform.rotation = rotation;

            player.SetTargetTime(limitTime);
        }
        else{
            // With no player to aim at, the spell removes itself instead of returning to the pool.
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!gc.GetIsPause())
        {
            nowTime += Time.deltaTime;

            if (target == null)
            {   // 自身の位置情報を保持しだすと止まったときに再度プレイヤの方向に発射されてしまうので、
                // ホーミング中に自身の位置情報を格納するようには処理しない
                return;
            }

            // Steering happens only before limitTime; after that, move keeps its last value, so
            // the spell flies in a straight line.
            if (nowTime < limitTime)
            {
                Vector3 relativePos = target.position - this.transform.position;
                Vector3 forward = this.transform.TransformDirection(Vector3.forward);
                float deg = Vector3.Angle(forward, relativePos);

                // rotSpeed is in degrees per second. With rotSpeed 90 at 0.02 s per frame the cap
                // is 1.8 degrees; a 36-degree gap gives a Slerp fraction of 1.8/36 = 0.05, which
                // turns about 1.8 degrees.
                float maxSpeed = rotSpeed * Time.deltaTime;
                Quaternion targetRotation = Quaternion.LookRotation(relativePos);
                if (deg <= maxSpeed)
                {
                    this.transform.rotation = targetRotation;
                }
                else
                {
                    float t = maxSpeed / deg;
                    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, targetRotation, t);
                }

                // Move the player in the direction it is facing.
                move = this.transform.TransformDirection(Vector3.forward) * speed * Time.deltaTime;
            }

            // Only x and z are applied, so the spell keeps its height even when the player is
            // above or below it.
            this.transform.position += new Vector3(move.x, 0, move.z);

            // On every frame past limitTime, the current effect is destroyed and a new
            // attackEffect02 is spawned in its place.
            if (nowTime > limitTime)
            {
                Destroy(mAttackObject);
                mAttackObject = GameObject.Instantiate(attackEffect02);
                mAttackObject.transform.parent = this.transform;
                mAttackObject.transform.position = this.transform.position;
            }

            // The bounds are symmetric around zero: destoryPosX 12 recycles the spell once x
            // leaves -12..12.
            if (this.transform.position.x > destoryPosX || this.transform.position.x < destoryPosX * -1)
            {
                InitMagic();
            }
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Puts the first effect back, returns the spell to its owner's position raised 0.5, frees slot
    /// index and resets the timer, so the next Attack homes again.
    /// </summary>
    private void InitMagic()
    {
        Destroy(mAttackObject);
        mAttackObject = GameObject.Instantiate(attackEffect);
        mAttackObject.transform.parent = this.transform;
        mAttackObject.transform.position = this.transform.position;
        this.gameObject.transform.position = this.gameObject.transform.parent.position;
        this.gameObject.transform.position += new Vector3(0, 0.5f, 0);
        parentClass.SetIsMagicActive(false, index);
        this.gameObject.SetActive(false);

        nowTime = 0.0f;
    }


    //プロパティ
    public void SetSpeed(float speed) {
        this.speed = speed;
    }
    public void SetRotSpeed(float rotSpeed) {
        this.rotSpeed = rotSpeed;
    }
    public void SetMoveDirection(int dir)
    {
        moveDirection = dir;
    }

    public void SetAttackEffect(GameObject obj)
    {
        attackEffect = obj;
    }

    public void SetAttackEffect02(GameObject obj)
    {
        attackEffect02 = obj;
    }

    public void SetLimitTime(float time) {
        limitTime = time;
    }

    public void SetParent(HomingMagician parent) {
        this.parentClass    = parent;
    }

    public void SetIndex(int num) {
        index = num;
    }

    public void SetDestoryPos(float pos) {
        destoryPosX = pos;
    }
}
