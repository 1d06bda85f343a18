/*
 * Routes a button press to the nearest ancestor component that implements IController. SetUp finds
 * that controller, either from Awake when SetUpOnAwake is set or later when called from outside.
 * OnPressed forwards the press to it. Only when the controller accepts the press does OnPressed
 * tell MenuManager that an operation happened and play the press sound.
 */
using UnityEngine;

namespace EvvaRio
{
    /// <summary>
    /// ButtonController クラス
    /// 
    /// Button
    /// </summary>
    public class ButtonController : MonoBehaviour
    {
        /// <summary>
        /// ボタンの種類
        /// </summary>
        public enum ButtonType
        {
            NONE,                   //ストップなし
            BACK,                   //戻る
            ESCAPE,                 //中止
            BOOT_MENU,                 //処理中断
        }

        /// <summary>
        /// ボタン種類
        /// </summary>
        public ButtonType Type;

        /// <summary>
        /// 押したときのSE
        /// </summary>
        public SE_TRACK PushSE = SE_TRACK.OK;

        /// <summary>
        /// ターゲット名
        /// </summary>
        public string TargetName = string.Empty;

        /// <summary>
        /// 起動時にﾎﾞﾀﾝのｾｯﾄｱｯﾌﾟを行うかどうか
        /// </summary>
        public bool SetUpOnAwake = false;

        /// <summary>
        /// 参照先　コントローラー　依存
        /// </summary>
        private IController mController;

        /// <summary>
        /// SetUp処理.
        /// </summary>
        public virtual void SetUp()
        {
            // The search starts at the parent, not this object. On each ancestor, the first
            // component that implements IController wins, so the nearest controller up the
            // hierarchy is used. If none is found, mController stays null.
            for (Transform aParent = transform.parent; aParent != null; aParent = aParent.parent)
            {
                foreach (Object aObject in aParent.GetComponents<Component>())
                {
                    // The as cast gives null for components that don't implement IController, so
                    // mController ends up null when no component on this ancestor matches.
                    mController = aObject as IController;

                    if (mController != null)
                    {
                        break;
                    }
                }

                if (mController != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 入力をｺﾝﾄﾛｰﾗに渡す処理.
        /// </summary>
        public virtual bool OnPressed()
        {
            if (mController != null)
            {
                if (mController.OnButtonPressed(this))
                {
                    // The operation is flagged and the sound played only when the controller
                    // returns true. A rejected press does neither and makes OnPressed return
                    // false.
                    EL_Singleton<MenuManager>.GetInstance().SetOperation(true);
                    PlayPushSound();
                    return true;
                }
            }
            else
            {
                GameDebug.LogError("Controller is Nothing: " + name);
            }

            return false;
        }

        /// <summary>
        /// 起動時ﾌﾟﾛｾｽ
        /// 
        /// 生成時にMenuManagerに入るのでｺﾝﾎﾟｰﾈﾝﾄ生成後参照取得
        /// </summary>
        protected virtual void Awake()
        {
            // Without SetUpOnAwake, SetUp must be called before the first press, or OnPressed logs
            // an error and returns false.
            mController = null;

            if (SetUpOnAwake)
            {
                SetUp();
            }
        }

        /// <summary>
        /// 押下ｻｳﾝﾄﾞの再生処理.
        /// </summary>
        private void PlayPushSound()
        {
            if (PushSE != SE_TRACK.NOT_PLAY)
            {
                EL_Singleton<SoundManager>.GetInstance().Play(PushSE);
            }
        }
    }
}
