/*
 * Shows the player's viewed character model on the collection screens and lets the user spin and
 * tap it. Start loads the model named by the character item into this object and caches its
 * Animator, skinned mesh and original texture. Update ignores input while the SkillButton's window
 * is open. Otherwise a press on this object swaps in a reaction texture, dragging turns the model,
 * and a release on it starts the jump animation. Timers then restore the texture and blinking,
 * play the jump sound after a speed-scaled delay, and re-enable jumping after viewJampInterval.
 */
using UnityEngine;

/// <summary>
/// コレクション一覧、コレクション詳細で使用されるキャラクター
/// </summary>
public class ViewCharacter : CharacterBase
{

    /// <summary>
    /// True from a mouse press until release; while it is set, horizontal drag turns the object.
    /// </summary>
    bool isSeize;
    GameObject touchObj;
    /// <summary>
    /// Set when the press hits this object; the release must also hit it for the jump to start.
    /// </summary>
    bool canAnimation;
    bool canJump = true;
    Texture charaTex;
    Blink blink;
    bool isBlink;
    float blinkTimeCount;
    float jumpIntervalCount;
    float sePlayTimeCount;
    bool canCountDelayTime;

    public SkillButton skillButton;

    // Use this for initialization
    protected override void Start()
    {
        EL_Singleton<EvvaRio.GameData>.GetInstance().Load();

        audioSouce = gameObject.GetComponent<AudioSource>();
        audioSouce.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
        audioSouce.clip = junpSE;

        thisTransform = transform;
        targetPosition = thisTransform.position;

        int viewCharacterID = EvvaRio.Player.GetPlayer().GetViewCharacterID();
        Item characterItem = Item.GetItem(viewCharacterID);
        /*キャラモデル設定*/
        character = Instantiate(Resources.Load(Common.characterModelPath + characterItem.ModelName)) as GameObject;

        //GameObjectとしてインスタンス化したキャラモデルを自分（GameObject）の子に
        character.transform.parent = gameObject.transform;
        //キャラモデルの位置を調整
        character.transform.position = transform.position;

        /*キャラのアニメションの準備*/
        //アニメーションキーワード登録
        jumpKey = Animator.StringToHash("Jump");
        //アニメーター取得
        anima = gameObject.GetComponentInChildren<Animator>();
        //表情差分用
        skinRenderer = character.GetComponentInChildren<SkinnedMeshRenderer>();
        //瞬き用
        blink = character.GetComponentInChildren<Blink>();
        // The model's starting texture, put back once the blink timer ends.
        charaTex = skinRenderer.material.mainTexture;
    }

    // Update is called once per frame
    void Update()
    {
        //アニメーションさせるフラグを戻す
        anima.SetBool(jumpKey, false);

        bool isShowWindow = skillButton != null ? skillButton.GetIsShowSkillWindow() : false;
        if (!isShowWindow)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit))
                {
                    touchObj = hit.collider.gameObject;
                }

                if (touchObj != null && touchObj.name == this.gameObject.name) //包括してオブジェクト名で判別しています
                {
                    canAnimation = true;
                    ChangeTex(texName);
                    //反応中は瞬きしないように
                    if (blink != null)
                    {
                        blink.SetCanBlink(false);
                    }
                }

                if (!isSeize)
                {
                    touchBeginPos = Input.mousePosition;
                    isSeize = true;
                }
            }

            else if (Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit))
                {
                    touchObj = hit.collider.gameObject;
                }

                /*移動してなくて、対象がタップされてたら*/
                if (touchObj != null && canJump && touchObj.name == this.gameObject.name && canAnimation)
                {
                    anima.speed = motionSpeed;
                    // The jump flag is true for this frame only, because the next Update sets it
                    // false at its start.
                    anima.SetBool(jumpKey, true);
                    isBlink = true;
                    canCountDelayTime = true;
                    canJump = false;
                }
                isSeize = false;
                touchObj = null;
                canAnimation = false;
            }

            if (isSeize) //タッチ中の時だけ処理します
            {
                touchEndPos = Input.mousePosition;
                // Each frame, the mouse's horizontal movement in pixels becomes degrees of Y
                // rotation: moving 30 pixels right turns the object by -30 degrees.
                Vector3 newRotate = new Vector3(0, touchEndPos.x - touchBeginPos.x, 0);
                gameObject.transform.eulerAngles -= newRotate;

                // Moving the start point each frame makes the rotation follow the per-frame change
                // rather than the total drag.
                touchBeginPos = touchEndPos;
            }

            // The jump cooldown counts only while the skill window is closed, since it sits inside
            // that check.
            if (!canJump)
            {
                jumpIntervalCount += Time.deltaTime;

                if (jumpIntervalCount >= viewJampInterval)
                {
                    jumpIntervalCount = 0.0f;
                    canJump = true;
                }
            }
        }

        //-----ここまがキャラの表示形式クリックしている時の処理-----//

        if (isBlink)
        {
            // The blink and sound timers keep running even while the skill window is open.
            blinkTimeCount += Time.deltaTime;

            if (blinkTimeCount >= blinkTime)
            {
                blinkTimeCount = 0.0f;
                isBlink = false;
                ChangeTex(charaTex);
                if (blink != null)
                {
                    blink.SetCanBlink(true);
                }
            }
        }

        if (canCountDelayTime)
        {
            sePlayTimeCount += Time.deltaTime;
            // The delay shrinks with faster motion: sePlayDelayTime 0.5 and motionSpeed 2 play the
            // sound after 0.25 seconds.
            if (sePlayTimeCount >= sePlayDelayTime * (1.0f / motionSpeed))
            {
                sePlayTimeCount = 0.0f;
                canCountDelayTime = false;

                // The volume is read again before playing, so changes to the player's sound
                // setting apply.
                audioSouce.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
                audioSouce.clip = junpSE;
                audioSouce.Play();
            }
        }
    }
}
