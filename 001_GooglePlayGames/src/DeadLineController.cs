/*
 * Keeps a death line a fixed number of spaces behind the player on z, follows the player's
 * sideways movement with left and right move animations, and switches to a pushed-back mode while
 * the player's item status reports IsBackDeadLine. Start must run before Update because it caches
 * the player, its GameCharacter, the animator, the audio source and the game controller. Update
 * drives all movement each frame. Trigger contacts go to Attack or Explosion depending on the
 * mode, and these two share one latch. ResetInstantItem ends a pushed-back phase by removing the
 * smoke, showing the hidden objects again and clearing the timer and retreat flag.
 */
using EvvaRio;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 死亡線の動き全般をコントロールするclass
/// </summary>
public class DeadLineController : MonoBehaviour
{
    /// <summary>死亡線の待機時間</summary>
    public float waitTime = 0.5f;
    /// <summary>死亡線の移動速さ</summary>
    public float speed;
    /// <summary>スポーン時のプレイヤーとの最大距離</summary>
    public int maximumDistance = 3;
    /// <summary>プレイヤーが死ぬまでの死亡線が行う横移動の動きの速さ</summary>
    public float sideMoveSpeed;
    /// <summary>死亡線が必殺技を受ける時のプレイヤーとの最小距離</summary>
    public int setbackDistance;
    /// <summary>死亡線を行う攻撃motionの名前</summary>
    public string atkMotionName = "ro_A01_atk";
    /// <summary>死亡線のmotionを行うModel</summary>
    public GameObject Model;
    /// <summary>死亡線の攻撃音</summary>
    public AudioClip attackSE;
    /// <summary>死亡線の近づき音</summary>
    public AudioClip nearSE;
    /// <summary>死亡線の必追技の爆発音</summary>
    public AudioClip explosionSE;
    /// <summary>必殺技を受けた時に出すエフェクト</summary>
    public GameObject stopEffect;
    /// <summary>必殺技を受けた時にいけるエフェクト</summary>
    public GameObject smokeEffect;
    /// <summary>エフェクト煙が出るまで時間</summary>
    public float stopEffectDistanceTime;
    /// <summary>死亡線の爆発名</summary>
    public GameObject explosionEffect = null;
    /// <summary>死亡線の砂埃のエフェクト</summary>
    public GameObject cloudOfDustEffects;
    /// <summary>攻撃範囲の表示</summary>
    public GameObject attackRang;
    /// <summary>エフェクト出るところセット用gameobject</summary>
    public Transform effectdLocator;
    /// <summary>ストップするオブジェクトたち</summary>
    public List<string> heidObjectsName = new List<string>();
    /// <summary>プレイヤーのTransform</summary>
    Transform player;

    /// <summary>前回のプレイヤーのポジション</summary>
    Vector3 temPlayerPos;

    /// <summary>Model</summary> 
    GameObject child = null;

    /// <summary>死亡線のAnimatorコンポーネント</summary>
    private Animator anima;

    /// <summary>死亡線のAudiosorceコンポーネント</summary>
    AudioSource audioSource;

    /// <summary>前回と今回のポジジョンの距離</summary>
    float amountMovement;

    /// <summary>死亡線の左を移動するアニメーション名</summary>
    int leftMove;

    /// <summary>死亡線の右を移動するアニメーション名</summary>
    int rightMove;

    /// <summary>死亡線の攻撃するアニメーション名</summary>
    int atk;

    /// <summary>GameControllerのスリプト</summary>
    GameContoroller gc;

    /// <summary>
    /// GameCharacter on the Player object, read every frame for its item status.
    /// </summary>
    GameCharacter character;

    /// <summary>煙が出るまでのタイマー</summary>
    float countStopEffectDistanceTime;

    /// <summary>必殺技エフェクトのオブジェクト</summary>
    GameObject stop;

    /// <summary>煙エフェクトのオブジェクト</summary>
    GameObject smoke;

    /// <summary>必殺技が発動したら</summary>
    bool isAttackRangEffectiveness;

    /// <summary>
    /// Set once the line has backed out beyond setbackDistance during the pushed-back phase, so the
    /// retreat stops; ResetInstantItem clears it.
    /// </summary>
    bool isCheakBacked;

    /// <summary>
    /// Latch shared by Attack and Explosion so that only one of them ever acts; nothing in this
    /// class sets it back to false.
    /// </summary>
    bool isKilledPlayer;

    /// <summary>
    /// Objects named in heidObjectsName that existed at Start; names not found are skipped.
    /// </summary>
    List<GameObject> heidStopped = new List<GameObject>();

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        // Requires an object named Player carrying a GameCharacter in the scene.
        player = GameObject.Find("Player").transform;
        character = player.GetComponent<GameCharacter>();

        child = Instantiate(Model);
        child.transform.SetParent(gameObject.transform, false);

        // The model sits one space behind this object on local z.
        child.transform.localPosition = new Vector3(0.0f, 0.0f, -Common.spaceSize);
        if (effectdLocator == null)
        {
            effectdLocator = child.transform;
        }

        foreach (string objectName in heidObjectsName)
        {
            GameObject heidObject = GameObject.Find(objectName);
            if (heidObject != null)
            {
                heidStopped.Add(heidObject);
            }
        }

        // The model is parented before this lookup, so an Animator on the model is found too.
        anima = GetComponentInChildren<Animator>();
        atk = Animator.StringToHash("Atk");
        leftMove = Animator.StringToHash("Move_Left");
        rightMove = Animator.StringToHash("Move_Right");

        audioSource = gameObject.GetComponent<AudioSource>();
        // Volume is read from the player's settings once, at start.
        audioSource.volume = Player.GetPlayer().GetSoundVolume();
        audioSource.clip = attackSE;

        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
        attackRang.SetActive(isAttackRangEffectiveness);
    }

    /// <summary>
    /// 死亡線の必殺技発動した場合動きをストップをセット
    /// </summary>
    void Update()
    {
        if (player.gameObject.GetComponent<GameCharacter>().GetIsActive() && !gc.GetIsPause())
        {
            // Only the z gap counts; x and y are ignored.
            float distance = Mathf.Abs(player.position.z - gameObject.transform.position.z);

            // With maximumDistance 3, the line creeps forward by speed*deltaTime while within 3
            // spaces; if the player gets farther ahead, it is snapped to exactly 3 spaces behind
            // the player's full position, x and y included.
            if (!isAttackRangEffectiveness)
            {
                //必殺技が発動してない場合目的地まで動く
                gameObject.transform.position = distance <= Common.spaceSize * maximumDistance
                    ? gameObject.transform.position + new Vector3(0, 0, speed * Time.deltaTime)
                    : player.position - new Vector3(0, 0, Common.spaceSize * maximumDistance);
            }
            else
            {
                // The timer is zero only at the start of a phase. The stop effect also needs stop
                // to be null, and stop is never cleared, so this branch (and the hiding of
                // objects) runs at most once per instance.
                if (countStopEffectDistanceTime == 0 && stopEffect != null && stop == null)
                {
                    //エフェクト発動
                    stop = Instantiate(stopEffect);
                    stop.transform.SetParent(effectdLocator);
                    stop.transform.position = effectdLocator.position;

                    Showbjects(false);
                }
                else if (countStopEffectDistanceTime >= stopEffectDistanceTime && smokeEffect != null && smoke == null)
                {
                    //タイマー経過後に煙エフェクト発動
                    smoke = Instantiate(smokeEffect);
                    smoke.transform.SetParent(effectdLocator);
                    smoke.transform.position = effectdLocator.position;
                }

                //必殺技で発動した場合プレイヤ位置から目的地まで後ろ戻り
                if (distance <= Common.spaceSize * setbackDistance && !isCheakBacked)
                {
                    // 現在の位置から一定距離だけ戻る
                    gameObject.transform.position -= new Vector3(0, 0, speed);
                }
                else if (!isCheakBacked)
                {
                    // Once the line is outside setbackDistance, it stops backing off. Until then
                    // it moves back speed units each frame.
                    isCheakBacked = true;
                }

                // The phase ends when the gap reaches maximumDistance: the player gets a fresh
                // InstantItem and the effects are reset. This runs on every frame the gap stays
                // that large.
                if (distance >= Common.spaceSize * maximumDistance)
                {
                    //戻った距離が目的地までになったら
                    character.SetItemStatus(new InstantItem());
                    ResetInstantItem();
                }

                // The timer stops just past stopEffectDistanceTime; the smoke == null guard keeps
                // the smoke branch from spawning twice.
                if (countStopEffectDistanceTime <= stopEffectDistanceTime)
                {
                    countStopEffectDistanceTime += Time.deltaTime;
                }
            }

            if (!isAttackRangEffectiveness)
            {
                //プレイヤーの横移動に追従
                amountMovement += (player.position.x - temPlayerPos.x);
                // An overshoot is when the animator says right but the line is already right of
                // the player, or the mirror case. Then the accumulated movement is dropped and x
                // snaps to the player.
                if (anima.GetInteger(rightMove) == 1 && transform.position.x > player.position.x || anima.GetInteger(leftMove) == 1 && transform.position.x < player.position.x)
                {
                    amountMovement = 0;
                    transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z);
                }

                // 1 marks moving in that direction; 2 marks that a move just ended.
                if (amountMovement > 0)
                {
                    anima.SetInteger(rightMove, 1);
                }
                else if (amountMovement < 0)
                {
                    anima.SetInteger(leftMove, 1);
                }
                else if (anima.GetInteger(rightMove) == 1)
                {
                    anima.SetInteger(rightMove, 2);
                }
                else if (anima.GetInteger(leftMove) == 1)
                {
                    anima.SetInteger(leftMove, 2);
                }

                // amountMovement only changes on a player move or an overshoot, so the line drifts
                // at that rate per second. For example, a player step of +1 gives 1*deltaTime per
                // frame until the line passes the player's x and snaps.
                float distanceTraveled = amountMovement * Time.deltaTime;
                transform.position += new Vector3(distanceTraveled, 0, 0);
                // This is not updated during the pushed-back phase, so the first frame afterwards
                // counts all player movement made during it.
                temPlayerPos = player.position;
            }

            //プレイヤーのisBackDeadline効果を反映
            if (isAttackRangEffectiveness != character.GetItemStatus().IsBackDeadLine)
            {
                // The attack range display follows the flag. When the flag turns off,
                // ResetInstantItem runs, possibly after the same reset from the distance check.
                isAttackRangEffectiveness = character.GetItemStatus().IsBackDeadLine;
                attackRang.SetActive(isAttackRangEffectiveness);

                if (!isAttackRangEffectiveness)
                {
                    ResetInstantItem();
                }
            }
        }
    }

    /// <summary>
    /// 死亡線が必殺技発動した場合に消える
    /// </summary>
    void Showbjects(bool isShow = false)
    {
        // false hides the stored objects and true shows them again.
        foreach (GameObject heidObject in heidStopped)
        {
            heidObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 死亡線が範囲のプレイヤーを攻撃する
    /// </summary>
    public void Attack()
    {
        // Restarts the audio on attackSE and plays the attack state by name, once only and only
        // outside the pushed-back mode.
        if (!isAttackRangEffectiveness && !isKilledPlayer)
        {
            isKilledPlayer = true;
            audioSource.Stop();
            audioSource.clip = attackSE;
            audioSource.Play();
            anima.Play(atkMotionName);
        }
    }

    /// <summary>
    /// 死亡線が攻撃される
    /// </summary>
    public void Explosion()
    {
        // Looping is turned off so a looping near sound does not continue. Each effect is placed
        // at the locator, and the model is hidden.
        if (isAttackRangEffectiveness && !isKilledPlayer)
        {
            isKilledPlayer = true;
            audioSource.Stop();
            audioSource.loop = false;

            if (explosionSE != null)
            {
                audioSource.clip = explosionSE;
                audioSource.Play();
            }

            if (explosionEffect != null)
            {
                GameObject exEffct = Instantiate(explosionEffect);
                exEffct.transform.SetParent(effectdLocator);
                exEffct.transform.position = effectdLocator.position;
            }

            if (cloudOfDustEffects != null)
            {
                GameObject doEffct = Instantiate(cloudOfDustEffects);
                doEffct.transform.SetParent(effectdLocator);
                doEffct.transform.position = effectdLocator.position;
            }

            child.SetActive(false);
        }
    }

    /// <summary>
    /// アニメーションを止める
    /// </summary>
    public void Reset()
    {
        // Clears the attack flag and both move integers back to 0.
        anima.SetBool(atk, false);
        anima.SetInteger(leftMove, 0);
        anima.SetInteger(rightMove, 0);
    }

    /// <summary>
    /// 最大限の距離に戻った場合エフェクト出しプレイヤーを取戻す
    /// </summary>
    public void ResetInstantItem()
    {
        player.GetComponent<GameCharacter>().CreateImpatientEffect();
        // Destroying a null smoke is allowed in Unity. The cleared timer and retreat flag prepare
        // the next phase.
        Destroy(smoke);
        Showbjects(true);
        countStopEffectDistanceTime = 0;

        isCheakBacked = false;
    }

    private void OnTriggerEnter(Collider collision)
    {
        // Only objects tagged Player set off an attack or explosion.
        if (collision.tag == "Player")
        {
            if (isAttackRangEffectiveness)
            {
                Explosion();
            }
            else
            {
                Attack();
            }
        }
    }

    public void PlayNearSE()
    {
        // Sets the near sound to loop and starts playback only if nothing is playing.
        audioSource.loop = true;
        audioSource.clip = nearSE;

        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    public void StopNeatSE()
    {
        // Only turns looping off, so the current clip plays to its end.
        audioSource.loop = false;
    }

    public bool GetIsAttackRangEffectiveness()
    {
        return isAttackRangEffectiveness;
    }

    public float GetNowSpeed()
    {
        // Reads the live item status rather than the cached flag; it returns 0 while the line is
        // pushed back.
        return character.GetItemStatus().IsBackDeadLine ? 0 : speed;
    }
}
