using UnityEngine;

namespace EvvaRio
{
    /// <summary>
    /// CameraController クラス(シングルトン)
    /// 
    /// カメラの挙動を制御する
    /// </summary>
    public class CameraController : EL_Singleton<CameraController>
    {
        /// <summary>
        /// カメラ初期位置
        /// </summary>
        public Vector3 InitialPosition;

        /// <summary>
        /// 制御したいカメラ
        /// </summary>
        public GameObject MyCamera;

        /// <summary>
        /// 移動速度
        /// </summary>
        public float MoveSpeed;

        /// <summary>
        /// 時間を 0 から計測する為
        /// </summary>
        private float mCurrentTime;

        /// <summary>
        /// 移動中かどうか
        /// </summary>
        private bool mIsMoving;

        /// <summary>
        /// 回転中かどうか
        /// </summary>
        private bool mIsRotation;

        /// <summary>
        /// 移動元（初期位置）
        /// </summary>
        private Vector3 mSourcePos;

        /// <summary>
        /// 移動後（目標位置）
        /// </summary>
        private Vector3 mTargetPos;

        /// <summary>
        /// 回転元（初期角度）
        /// </summary>
        private Quaternion mSourceAngle;

        /// <summary>
        /// 回転後（目標角度）
        /// </summary>
        private Quaternion mTargetAngle;

        /// <summary>
        /// 起動元コンポーネント
        /// </summary>
        private GameObject mCaller;

        /// <summary>
        /// 起動先メッセージ
        /// </summary>
        private string mMessage;



        /// <summary>
        ///  設定されたカメラを取得する.
        /// </summary>
        /// <returns></returns>
        public Camera GetCamera()
        {
            if (MyCamera == null)
            {
                return null;
            }
            return MyCamera.GetComponent<Camera>();
        }

        /// <summary>
        /// 現在の位置をセットする.
        /// </summary>
        public void SetPosition(Vector3 iPosition)
        {
            transform.position = iPosition;
        }

        /// <summary>
        /// 現在の角度をセットする.
        /// </summary>
        public void SetRotation(Quaternion iRotation)
        {
            transform.rotation = iRotation;
        }

        /// <summary>
        /// カメラを動かしたい座標をセットする。（移動時）
        /// </summary>
        public void SetMove(Vector3 iTarget)
        {
            SetMove(iTarget, null, string.Empty);
        }

        /// <summary>
        /// カメラを動かしたい座標と起動元コンポーネント、起動先メッセージをセットする。（移動時）
        /// </summary>
        public void SetMove(Vector3 iTarget, GameObject iCaller, string iMessage)
        {
            // A new move is ignored while one is running. The target is not queued.
            if (mIsMoving)
            {
                return;
            }

            mIsMoving       = true;
            // A rotation that is running goes on from where it is now, on the restarted timer.
            mSourceAngle    = transform.rotation;
            mCurrentTime    = 0.0f;
            mTargetPos      = iTarget;
            mSourcePos      = transform.position;
            // A running rotation's callback is kept unless this move brings its own.
            if (iCaller != null)
            {
                mCaller     = iCaller;
                mMessage    = iMessage;
            }
        }

        /// <summary>
        /// カメラを動かしたい角度をセットする。（回転時）
        /// </summary>
        public void SetRotate(Quaternion iTarget)
        {
            SetRotate(iTarget, null, string.Empty);
        }

        /// <summary>
        /// カメラを動かしたい角度と起動元コンポーネント、起動先メッセージをセットする。（回転時）
        /// </summary>
        public void SetRotate(Quaternion iTarget, GameObject iCaller, string iMessage)
        {
            if (mIsRotation)
            {
                return;
            }

            mIsRotation     = true;
            // Moving and rotating share mCurrentTime, mCaller and mMessage. A move that is running
            // goes on from where it is now on the restarted timer, and keeps its callback unless
            // this rotation brings its own.
            mSourcePos      = transform.position;
            mCurrentTime    = 0.0f;
            mTargetAngle    = iTarget;
            mSourceAngle    = transform.rotation;
            if (iCaller != null)
            {
                mCaller     = iCaller;
                mMessage    = iMessage;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void Initialize()
        {
            mIsMoving       = false;
            mIsRotation     = false;
            mCaller         = null;
            mMessage        = string.Empty;
            transform.position = InitialPosition;
            // The base Awake already calls DontDestroyOnLoad, so this call does not change
            // anything.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// インターバルの取得、アニメーション進行処理
        /// </summary>
        void Update()
        {
            if (!mIsMoving && !mIsRotation)
            {
                return;
            }

            float aRatio = 0f;

            mCurrentTime += Time.deltaTime;

            if (mIsMoving)
            {
                // MoveSpeed is a duration in seconds, not a speed. For example, with 0.5 the
                // motion is halfway done after 0.25 seconds.
                aRatio = Mathf.Clamp(mCurrentTime / MoveSpeed, 0, 1);
                transform.position = Vector3.Lerp(mSourcePos, mTargetPos, aRatio);
            }

            if (mIsRotation)
            {
                aRatio = Mathf.Clamp(mCurrentTime / MoveSpeed, 0, 1);
                transform.rotation = Quaternion.Lerp(mSourceAngle, mTargetAngle, aRatio);
            }

            // aRatio holds the rotation ratio whenever a rotation is running, and both flags are
            // cleared together once it reaches 1.
            if (aRatio == 1)
            {
                mIsMoving   = false;
                mIsRotation = false;

                if (mCaller != null)
                {
                    // The callback is sent by name with DontRequireReceiver, so a missing method
                    // on the caller is not treated as an error.
                    mCaller.SendMessage(mMessage, SendMessageOptions.DontRequireReceiver);
                    mCaller     = null;
                    mMessage    = string.Empty;
                }
            }
        }
    }
}
