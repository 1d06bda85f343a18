using UnityEngine;
using EvvaRio;

public class ChangeSpriteGameMode : MonoBehaviour
{

    // スタンダードモードのスプライト
    public Sprite standrad;

    // クラシックモードのスプライト
    public Sprite classic;

    // 現在のゲームモードを保持
    private string gameMode = string.Empty;

    // 自身のスプライトデータ
    private SpriteRenderer sprite;

    // 取得しているかのフラグ
    private bool wasCheacked = false;
    
    // Use this for initialization
    void Start()
    {
        // プレイヤーからゲームモードを取得
        gameMode = Player.GetPlayer ().GetGameMode ();

        // スプライトが設定されているか
        if (standrad == null)
        {
            Debug.LogWarning ("スタンダードモードのスプライトが設定されてないよ");
        }
        if (classic == null)
        {
            Debug.LogWarning ("クラシックモードのスプライトが設定されてないよ");
        }


        // シーン上の自身のスプライトレンダーを取得
        sprite = gameObject.GetComponentInChildren<SpriteRenderer> ();

        // スプライトレンダーが取得出来ているかチェック
        if (sprite != null)
        { 
            // プレイヤーのゲームモードから自身のスプライトを設定
            sprite.sprite = (gameMode == Common.gameModeStanderd) ? standrad : classic;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 1度だけ取得する
        if (!wasCheacked)
        {
            // A mode change between Start and the first Update is checked once, and the sprite
            // follows the new mode.
            if (sprite != null && gameMode != Player.GetPlayer ().GetGameMode ())
            {
                gameMode = Player.GetPlayer ().GetGameMode ();
                sprite.sprite = (gameMode == Common.gameModeStanderd) ? standrad : classic;
            }
            wasCheacked = true;
        }
    }
}
