/*
 * Base input handler that re-broadcasts a button press by SendMessage to every component on the
 * same object, gated by mIsEnable.
 */
using UnityEngine;

namespace EvvaRio
{
	public class MenuBase : MonoBehaviour, IController
	{
		protected bool mIsEnable;
		private bool mDispatch;

		// ボタンを押下した通知を受け取る
		public virtual bool OnButtonPressed(ButtonController iButton)
		{
			// コントローラが無効の場合は処理しない
			if(mIsEnable == false) return false;
			// SendMessage reaches this method again on the same object; mDispatch makes that
			// nested call return false instead of recursing endlessly.
			if(mDispatch == false)
			{
				mDispatch = true;
				// 制作環境でSendMessage呼び出し時にオブジェクトが存在していないとException発生する問題の一時回避措置
				gameObject.SendMessage("OnButtonPressed", iButton);
				mDispatch = false;
				return true;
			}
			return false;
		}

		// 起動前初期化
		protected virtual void Awake()
		{
			mDispatch = false;
			mIsEnable = true;
		}
	}
}
