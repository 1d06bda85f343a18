/*
 * Runs one magic attack spot in two phases: Warning shows a telegraph square, then Attack plays
 * the sound, spawns the effect and enables the decision object, and after limitTime unpaused
 * seconds Update calls Init to clear them. SetClip must run before Attack, because SetClip is what
 * fetches the AudioSource that Attack plays. Attack must have run once before Init, which expects
 * the decision object to exist.
 */
using UnityEngine;

// 攻撃スポットにアタッチして使用するスクリプト
public class Magic : MonoBehaviour {

    public GameObject decision;

    GameObject effect;
    GameObject square;
    GameObject magicSquare;
    GameObject decObj;
    GameObject magiObj;

    public string particleName = "IceCircle";

    float limitTime = 0;    //制限時間
    float time = 0;         //制限時間を参照するために使用される変数

    bool isAttack = false;  //adb_1.5.0から攻撃が生成されてしまう仕様に変更したのでフラグを追加します。


    AudioSource audioSource;
    AudioClip SE;

    private GameContoroller gc = null;

    void Start()
    {
        time = 0;
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
    }

    void Update()
    {
        // フラグで管理し、時間を計測
        if (isAttack && !gc.GetIsPause())
        {
            time += Time.deltaTime;
            // With limitTime 2, the spot clears after two seconds of unpaused play; paused frames
            // add nothing to the count.
            if (time >= limitTime)
            {
                Init();
            }
        }
    }

    // プロパティ
    public void SetEffect(GameObject ef)
    {
        effect = ef;
    }

    public void SetLimitTime(float limit)
    {
        limitTime = limit;
    }

    public void SetSquare(GameObject sq)
    {
        square = sq;
    }

    public void SetClip(AudioClip audio)
    {
        SE = audio;
        audioSource = this.gameObject.GetComponent<AudioSource>();
        audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
        audioSource.clip = SE;
    }


    public void Warning()
    {
        if (magicSquare == null)
        {
            // The square is created once and reused; later warnings only reactivate and reposition
            // it.
            magicSquare = GameObject.Instantiate(square);
        }
        magicSquare.SetActive(true);    //予兆表示
        magicSquare.transform.parent = this.transform;
        magicSquare.transform.position = this.transform.position;
    }


    public void Attack()
    {
        audioSource.Play();
        // A new effect is spawned for each attack and destroyed in Init, while the decision object
        // is created once and reused.
        magiObj = GameObject.Instantiate(effect);
        magiObj.transform.parent = this.transform;
        magiObj.transform.position = this.transform.position;

        if (!decObj)
        {
            decObj = GameObject.Instantiate(decision);
        }
        decObj.SetActive(true);//攻撃表示
        decObj.transform.parent = this.transform;
        decObj.transform.position = this.transform.position;

        isAttack = true; //攻撃開始へ
    }
    
    // 初期化
    public void Init()
    {
        isAttack = false;
        if (magicSquare)
        {
            magicSquare.SetActive(false);
        }
        decObj.SetActive(false);
        time = 0;
        Destroy(magiObj);
    }
}
