using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BlindController クラス
/// 
/// Blind 制御
/// </summary>
namespace EvvaRio
{
    public class BlindController : MonoBehaviour
    {

        const float MAX_ALPHA = 1f;                             //α値の最大
        const float HALF_ALPHA = 0.5f;                          //α値の中間
        const float MIN_ALPHA = 0f;                             //α値の最低

        /// <summary>
        /// 速度
        /// </summary>
        public float Speed = 1f;

        /// <summary>
        /// よく参照するコンポーネント群
        /// </summary>


        /// <summary>
        /// Image
        /// </summary>
        private Image mImage;
        /// <summary>
        /// Color
        /// </summary>
        private Color mColor;

        /// <summary>
        /// 方向
        /// </summary>
        private float mDirection;
        /// <summary>
        /// 目標α値
        /// </summary>
        private float mTargetAlpha;
        /// <summary>
        /// 動作中
        /// </summary>
        private bool mIsFading;



        /// <summary>
        /// 現在フェード状態かどうかを返す。
        /// </summary>
        public bool IsFading()
        {
            return mIsFading;
        }

        /// <summary>
        /// Blindの始動.
        /// </summary>
        public void SetBlind(bool iIsFadeIn)
        {
            SetBlind(iIsFadeIn, true);
        }

        /// <summary>
        /// Blindの始動.
        /// </summary>
        public void SetBlind(bool iIsFadeIn, bool iIsHalf)
        {
            // Fading in raises the alpha toward the target, and fading out lowers it toward 0. The
            // fade-in target is 0.5 when iIsHalf is true.
            mIsFading     = true;

            mDirection    = iIsFadeIn ? 1f : -1f;
            mTargetAlpha  = iIsHalf && iIsFadeIn ? HALF_ALPHA : MAX_ALPHA;

            // The object is shown here and hidden again only when a fade out reaches alpha 0.
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            mImage  = GetComponent<Image>();
            mIsFading = false;
            mColor = new Color(0f, 0f, 0f, 0f);
            mDirection = 0f;

            SetColor();
        }

        /// <summary>
        /// インターバルの取得、アニメーション進行処理
        /// </summary>
        void Update()
        {
            if (!mIsFading)
            {
                return;
            }

            // Speed is the number of seconds for a full 0 to 1 change. For example, with Speed 2,
            // 0.5 is reached after 1 second. A Speed of 0 divides by zero.
            mColor.a = Mathf.Clamp(mColor.a + Time.deltaTime / Speed * mDirection , MIN_ALPHA, mTargetAlpha);
            // Clamping makes these exact comparisons hold, so the fade stops at the target or at
            // 0, whichever it reaches.
            if (mColor.a == mTargetAlpha || mColor.a == MIN_ALPHA)
            {
                mIsFading = false;
                if (mColor.a == MIN_ALPHA)
                {
                    gameObject.SetActive(false);
                }
            }

            SetColor();
        }

        private void SetColor()
        {
            mImage.color = mColor;
        }
    }
}
