/*
 * A screen component that registers with MenuManager in Awake and takes MenuManager's transform as
 * its parent. BootMenu and BootChild mark the menu as booted, remember a parent menu and disable
 * that parent's box colliders; BootChild also dims the parent through its blind. Terminate
 * reverses this on the parent, sends OnDismiss to the resume object, unregisters from MenuManager
 * and destroys the menu. A boot call made before Start skips the bring-in step; Start then
 * launches the boot coroutine if mIsBoot is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvvaRio
{
	public class Menu : MenuBase
	{
		private const string ON_BRING_IN = "OnBringIn";				// 引っ込む演出終了時の呼び出し関数名
		private const string ON_BRING_IN_FINISH = "OnBringInFinish";	// 引っ込み処理が終了時の呼び出し関数名
		private const string ON_DISMISS = "OnDismiss";				// 現れる演出終了時の呼び出し関数名
		private const string ON_DISMISS_FINISH = "OnDismissFinish"; 	// 表示処理終了時の呼び出し関数名

		/// <summary>
		/// Read in Awake: when true the menu starts unbooted and waits for BootMenu or BootChild;
		/// when false it counts as booted from the start.
		/// </summary>
		public bool mDismissOnStart;	// スタート遅延表示フラグ

		protected bool mIsLock;			// メニューロック

		private bool mIsEscape;			// 勝手に戻り押下を有効にするかどうか
		private bool mIsBoot;			// 起動してるかどうか
		private bool mIsStart;			// Start通過フラグ

		private Menu mParent;			// ロックしている親メニュー
		private BlindController mBlind;	// 演出用レイヤー
		private GameObject mResume;		// コールバックを送信するオブジェクト

		// メニューのブラインドをセット
		public void SetBlind(bool iIsFaidein)
		{
			SetBlind(iIsFaidein, true);
		}

		// メニューのブラインドをセット
		public void SetBlind(bool iIsFaidein, bool iIsHalf)
		{
			if(mBlind != null)
			{
				mBlind.SetBlind(iIsFaidein, iIsHalf);
			}
		}

		// 勝手に戻り押下を有効にするかどうか
		public void SetEscape(bool iEnable)
		{
			mIsEscape = iEnable;
		}

		// 親メニューをセット
		public void SetParent(Menu iMenu)
		{
			mParent = iMenu;
			// mResume is the object that receives the OnBringIn and OnDismiss messages, so
			// clearing the parent also silences those messages.
			mResume = (mParent != null) ? mParent.gameObject : null;
		}

		// メニューを有効化
		public void SetEnable(bool iEnable)
		{
			mIsLock = !iEnable;
			mIsEnable = iEnable;
			BoxCollider[] lColliders = transform.GetComponentsInChildren<BoxCollider>();
			if(lColliders != null && lColliders.Length > 0)
			{
				foreach(BoxCollider ilCollider in lColliders)
				{
					ilCollider.enabled = iEnable;
				}
			}
		}

		// メニューが起動中かどうか
		public bool IsBoot()
		{
			return mIsBoot;
		}

		// 勝手に戻り押下を有効にするかどうか
		public bool IsEscape()
		{
			return mIsEscape;
		}

		// メニューが動作中かを取得
		public bool IsEnable()
		{
			return mIsEnable;
		}

		// 親メニューを取得
		public Menu GetParent()
		{
			return mParent;
		}

		// ボタンを押下した通知を受け取る
		public override bool OnButtonPressed(ButtonController iButton)
		{
			// Unlike MenuBase's version, this does not check mIsEnable and returns true in every
			// case. ESCAPE goes back only while SetEscape has left it enabled.
			switch(iButton.Type)
			{
			case ButtonController.ButtonType.BACK:OnBack();break;
			case ButtonController.ButtonType.ESCAPE:if(this.IsEscape()){OnBack();}break;
			case ButtonController.ButtonType.BOOT_MENU:MenuManager.BootChildMenu(iButton.TargetName);break;
			}
			return true;
		}

		// メニューを起動
		public void BootMenu(Menu iResume)
		{
			// 起動済みなら処理を終了
			if(mIsBoot == true) return;
			// 親メニューのセット
			if(iResume != null && !iResume.Equals(this))
			{
				iResume.SetEnable(false);
			}
			mIsBoot = true;
			mParent = iResume;
			mResume = (iResume != null) ? iResume.gameObject : null;
			// メニューのセットアップ
			SetBlind(false);
			SetEnable(true);
			// 即座に起動開始
			if(mIsStart == true)
			{
				// Before Start has run, BringIn is skipped here; Start later sees mIsBoot and
				// starts the boot coroutine instead.
				BringIn(mResume);
			}
		}

		// メニューを起動
		public void BootChild(Menu iParentMenu)
		{
			// 起動済みなら処理を終了
			if(mIsBoot == true) return;
			// 親が存在しない場合は処理を終了
			if(iParentMenu == null) return;

			// メニューセットアップ
			mIsBoot = true;
			mParent = iParentMenu;
			mResume = iParentMenu.gameObject;
			SetEnable(true);
			mParent.SetBlind(true);
			mParent.SetEnable(false);
			// 即座に起動開始
			if(mIsStart == true)
			{
				BringIn(mResume);
			}
		}
		// メニューを終了
		public virtual void Terminate()
		{
			// 親メニューを有効にする
			if(mParent != null)
			{
				mParent.SetEnable(true);
				mParent.SetBlind(false);
			}
			mIsBoot = false;
			// Sent before the object is destroyed, so the parent's OnDismiss handler runs while
			// this menu still exists; with no resume object, nothing is sent.
			CallBack(ON_DISMISS);
			// オブジェクトを削除
			EL_Singleton<MenuManager>.GetInstance().TerminateMenu(gameObject.name);
			SetEnable(true);
			// Unity's Destroy takes effect at the end of the frame, so code after Terminate in the
			// same call still runs on a live object.
			GameObject.Destroy(gameObject);
		}

		public void Terminate(GameObject iMenu){
			SetEnable(true);
			GameObject.Destroy(iMenu.gameObject);
		}

		// 親メニューに戻る演出
		protected virtual void BringIn(GameObject iResume)
		{
			mResume = iResume;
			CallBack(ON_BRING_IN);
		}

		// 戻から押下したときの処理
		protected virtual void OnBack()
		{
			Terminate();
		}

		// 起動前初期化
		protected override void Awake()
		{
			transform.SetParent(EL_Singleton<MenuManager>.GetInstance().transform);
			EL_Singleton<MenuManager>.GetInstance().RegisterMenu(this);
			mIsBoot = !mDismissOnStart;
			mIsEscape = true;
			mIsStart = false;
			mIsLock = false;
			mResume = null;
			mBlind = transform.GetComponentInChildren<BlindController>();
			if(mBlind != null)
			{
				mBlind.gameObject.SetActive(false);
			}
			base.Awake();
		}

		// 起動時初期化
		protected virtual void Start()
		{
			GameObject lResume = mResume;
			// Start内にBootMenuを終わらせることが契約で決められているので
			// 遅延スタート時に、起動しつつ親に通知をしないように詐称する
			if(this.mDismissOnStart == true && mIsBoot == true)
			{
				// With mResume null, CallBack returns early, so a delayed-start menu booted before
				// Start sends no OnBringIn or OnDismiss to its parent.
				mResume = null;
			}
			mIsStart = true;
			if(this.mIsBoot == true)
			{
				this.StartCoroutine(OnBootProcess(lResume, true));
			}
		}

		private IEnumerator OnBootProcess(GameObject iResume, bool iDeactivateAllOnDismiss)
		{
			yield return null;
		}

		// コールバックを呼び出し
		private void CallBack(String iFunction){
			CallBack (iFunction, this);
		}
		private void CallBack(String iFunction, object iOption)
		{
			if(mResume == null)return;
			mResume.SendMessage(iFunction, iOption, SendMessageOptions.DontRequireReceiver);
		}
	}
}
