/*
 * Sets up the player object on top of RoadCrossing_Custom.RCGPlayer: it loads save data, prepares
 * the jump sound, spawns the selected character model as a child and caches the Animator, renderer
 * and Blink found under it. Start is protected virtual so subclasses can extend it, and they
 * supply their own Update. ChangeTex swaps the model's texture either by a name suffix or to a
 * given Texture.
 */
using UnityEngine;
using RoadCrossing;
using RoadCrossing_Custom;

public class CharacterBase : RoadCrossing_Custom.RCGPlayer {

    /* ----------------  */
    // プロパティ
    /* ----------------  */
    public float motionSpeed;              // アニメーションの進行スピード

    public float coinEffectIntervalTime;    // 獲得するコインエフェクを生み出す時間（獲得コインはSystemデータで管理されていて、スコア数値側でHudで処理してある。）

    // コインを食べていた歴史があるので未削除で残してあります
    public float colliderDestryTime;        // 現状このプロパティを使っているのはコインの時だけ。

    public float sePlayDelayTime;           // ジャンプ時のＳＥを鳴らすまでのディレイ

    public float viewJampInterval;          // 攻撃中にジャンプを受け付けない間隔

    public AudioClip junpSE;                // ジャンプするときに鳴らすSE

    /* ----------------*/
    //以下　変数
    protected AudioSource audioSouce;           //SE

    protected Vector2 touchBeginPos;        // 入力(左上の固定点を０とするが、右側に入力した方がプレイヤに伝わりやすい)

    protected Vector2 touchEndPos;          // 入力(終了地点)

    protected Animator anima;               // Animatorのコンポーネントキャッシュ

    protected int jumpKey;                  // Jumpを設定しているAnimationのハッシュキー

    /* ----------------*/
    //以下　テクスチャの変更に使用

    public string texName;          // 前方：front
    public int texCount;            // 今まで生成された個数

    public float blinkTime;

    protected GameObject character;
    protected Texture defaultTex;     //Textureのキャッシュ
    protected SkinnedMeshRenderer skinRenderer; //tectureを参照
    protected Blink blink;


    protected virtual void Start()
    {   // このクラスを継承して使用する側はUpdateを定義をもって使用します

        // Loading must come first, because the sound volume and character ID below are read from
        // the loaded Player data.
        EL_Singleton<EvvaRio.GameData>.GetInstance().Load();

        //SE
        audioSouce = this.gameObject.GetComponent<AudioSource>();
        audioSouce.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
        audioSouce.clip = junpSE;

        // キャッシュ
        thisTransform = transform;                          // 自身のトランスフォーム
        // thisTransform and targetPosition are fields inherited from RCGPlayer; the move target
        // starts where the object already stands.
        targetPosition = this.thisTransform.position;       // 移動用ベクトル情報

        int id = EvvaRio.Player.GetPlayer().GetCharacterID();

        // The saved character ID picks an Item whose ModelName names the prefab under
        // Common.characterModelPath.
        Item item = Item.GetItem(id);

        // 設定したキャラクターモデルを読み込んで出現させる

        character = Instantiate(Resources.Load(Common.characterModelPath + item.ModelName)) as GameObject;
        character.transform.parent = this.gameObject.transform;
        character.transform.position = this.transform.position;
        
        // ジャンプキー
        this.jumpKey = Animator.StringToHash("Jump");

        // Animatorのコンポーネントキャッシュ
        this.anima = this.gameObject.GetComponentInChildren<Animator>();

        // テクスチャ変更
        skinRenderer = character.GetComponentInChildren<SkinnedMeshRenderer>();
        blink = character.GetComponentInChildren<Blink>();
        // The starting texture is cached in defaultTex so a later ChangeTex(Texture) can restore it.
        defaultTex = skinRenderer.material.mainTexture;
    }

    // テクスチャを変更する
    public void ChangeTex(string texname)
    {
        // The renderer's parent object name, minus "(Clone)", forms the path: a parent named
        // "Hero(Clone)" with texname "_front" loads "Textures/Hero/tex_Hero_front".
        string name = (skinRenderer.gameObject.transform.parent).name;
        name = name.Replace("(Clone)", string.Empty);

        //変更
        Texture tex = Resources.Load(Common.texPath + name + "/tex_" + name + texname) as Texture;

        // A texture that fails to load leaves the current one unchanged.
        if (tex != null)
        {
            skinRenderer.material.mainTexture = tex;
        }
    }

    // テクスチャを変更する、その後戻ってくるテクスチャを参照する
    public void ChangeTex(Texture tex)
    {
        // Passing the defaultTex cached in Start restores the model's original look.
        skinRenderer.material.mainTexture = tex;
    }
}
