/*
 * Moves the alpha of a black overlay image toward 1 or 0 over mFadeSeconds, one step per Update,
 * once Fade has started it. When the target is reached, the object switches itself off if fully
 * transparent. If a caller and a message were given, that message is then sent to the caller once.
 */
using UnityEngine;
using EvvaRio;

namespace EvvaRio
{
    /// <summary>
    /// スクリーンフェードクラス.
    /// </summary>
    public class ScreenFade : EL_Singleton<ScreenFade> {
        
        public bool mFadeOutAwake = false;
        
        /// <summary>
        /// Seconds for a full 0-to-1 change. At 0 the step divides to infinity, and with a positive
        /// deltaTime the clamp ends the fade in one frame.
        /// </summary>
        public float mFadeSeconds;
        
        // 操作対象のイメージ
        UnityEngine.UI.Image mImage = null;
        
        // 状態色.
        Color mColor;
        
        // フェード変化方向フラグ：フェードアウト-1/フェードイン1
        float mDirection = 0;
        
        // 実行中フラグ
        bool mIsFading = false;
        
        // 呼び出し元
        GameObject mCallObject = null;
        
        // 呼び出しメッセージ.
        string mMessage;
        
        /// <summary>
        /// フェーディング中かチェック.
        /// </summary>
        /// <returns>true = フェード中.</returns>
        public bool IsFading() {
            return mIsFading;
        }
        
        /// <summary>
        /// フェード時色をセットする.
        /// </summary>
        /// <param name="iColor">色</param>
        public void SetColor( Color iColor ) {
            mImage.color = iColor;
        }

        /// <summary>
        /// フェード時間をセットする.
        /// </summary>
        /// <param name="iSeconds">秒</param>
        public void SetSecoinds( float iSeconds ) {
            mFadeSeconds = iSeconds;
        }

        /// <summary>
        /// フェード時間を取得.
        /// </summary>
        /// <returns>秒</returns>
        public float GetSecoinds() {
            return mFadeSeconds;
        }

        /// <summary>
        /// 起動.
        /// </summary>
        /// <param name="iIn">タイプ</param>
        public void Fade( bool iIn ) {
            Fade( iIn, null, null );
        }

        /// <summary>
        /// 起動.
        /// </summary>
        /// <param name="iIn">タイプ</param>
        /// <param name="iCaller">呼び出し元</param>
        /// <param name="iMessage">詳細で呼び出すメッセージ</param>
        public void Fade( bool iIn, GameObject iCaller, string iMessage ) {
            
            // Activates first so Update runs even after a previous fade to transparent switched
            // the object off.
            gameObject.SetActive(true);
            // 1 moves alpha toward opaque and -1 toward transparent; alpha is not reset, so a new
            // Fade continues from its current value.
            mDirection   = iIn ? 1 : -1;
            mIsFading    = true;
            mCallObject  = iCaller;
            mMessage     = iMessage;
        }

        /// <summary>
        /// 初期化処理.
        /// </summary>
        protected override void Initialize() {
            //
            // 初期化
            ////
            mImage = this.transform.GetComponentInChildren<UnityEngine.UI.Image>();
            mColor = Color.black;
            // With mFadeOutAwake the overlay starts clear, otherwise opaque; nothing changes until
            // Fade sets mIsFading.
            mColor.a = mFadeOutAwake ? 0 : 1;        // 透明度
            mDirection = mFadeOutAwake ? 1 : -1;    // フェードアウトで開始
            mIsFading = false;
            mCallObject = null;
            mMessage    = null;
        }
        
        /// <summary>
        /// 更新処理.
        /// </summary>
        private void Update() {
            if ( mIsFading ) {
                //
                // フェードイン アウト処理中
                ////
                
                float target = Mathf.Clamp( mDirection, 0.0f, 1.0f );
                // Example: mFadeSeconds 0.5 at 60 frames per second adds about 0.033 per frame and
                // reaches 1 after 30 frames.
                mColor.a = Mathf.Clamp( mColor.a + ( Time.deltaTime / mFadeSeconds ) * mDirection, 0.0f, 1.0f );
                // target is 1 for direction 1 and 0 for -1. The exact comparison works because the
                // clamp returns the bound itself.
                if ( mColor.a == target ) {
                    //
                    // 終了.
                    ////
                    
                    // ターゲットと等しくなったらフェード処理完了
                    mIsFading = false;
                    
                    // 透明度完全透明になったらオブジェクトを非アクティブへ.
                    gameObject.SetActive( mColor.a != 0 ) ;
                                                        
                    // 予約されたオブジェクトにメッセージを送る.
                    if ( mCallObject != null && mMessage != null ) {
                        // The fields are cleared before SendMessage, so a handler that starts a
                        // new Fade with its own caller is not wiped afterwards.
                        GameObject caller = mCallObject;
                        string     msg = mMessage;
                        mCallObject    = null;
                        mMessage       = null;
                        caller.SendMessage( msg );
                    }
                }
                
                // 色変化.
                SetColor( mColor );
            }
        }
    }
}
