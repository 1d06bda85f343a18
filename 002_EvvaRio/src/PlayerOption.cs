using UnityEngine;

// プレイヤーの設定.
public class PlayerOption {
    
    // BGM有効フラグ
    public bool mBGM;
    
    // 効果音有効フラグ
    public bool mSE;

    // 自身のインスタンス.
    private static PlayerOption sMyself;

    /// <summary>
    /// コンストラクター.
    /// </summary>
    public PlayerOption() {
       // デフォルト値を設定.
       SetDefaultValues();
    }

    /// <summary>
    /// インスタンスを取得する
    /// </summary>
    /// <returns></returns>
    public static PlayerOption GetInstance() {
    
        // Created on the first call. All callers share this one instance, whose flags start true
        // from SetDefaultValues.
        if ( sMyself == null ) {
          sMyself = new PlayerOption();
        }

        return sMyself;
    }

    /// <summary>
    /// デフォルト値を設定
    /// </summary>
    public void SetDefaultValues() {
        mBGM = true;
        mSE = true;
    }

    /// <summary>
    /// BGM有効化
    /// </summary>
    /// <param name="iEnable">有効フラグ</param>
    public void SetBGM( bool iEnable ) {
        SetBGM( iEnable, false );
    }
     
    /// <summary>
    /// BGM有効化
    /// </summary>
    /// <param name="iEnable">有効フラグ</param>
    /// <param name="iForce">強制的に設定する</param>
    public void SetBGM( bool iEnable, bool iForce ) {
        // An unchanged value returns early unless iForce is set.
        if ( mBGM == iEnable && ! iForce ) {
            return;
        }
        mBGM = iEnable;
    
        // BGMのボリュームを更新.
        if ( ! iForce ) {
            // Skipped when iForce is set, so a forced write changes the flag without updating the
            // BGM volume.
            EvvaRio.SoundManager.GetInstance().UpdateBGMVolume();
        }
    }
    
    /// <summary>
    /// SE有効化
    /// </summary>
    /// <param name="iEnable">有効フラグ</param>
    public void SetSE( bool iEnable ) {
        SetSE( iEnable, false );
    }
     
    /// <summary>
    /// SE有効化
    /// </summary>
    /// <param name="iEnable">有効フラグ</param>
    /// <param name="iForce">強制的に設定する</param>
    public void SetSE( bool iEnable, bool iForce ) {
        if ( mSE == iEnable && ! iForce ) {
            return;
        }
        // Only the flag changes. No sound update happens here.
        mSE = iEnable;
    }
}
