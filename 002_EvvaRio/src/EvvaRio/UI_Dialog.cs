/*
 * A dialog opened by SetUp stays claimed until a button press reaches OnButtonPressed. That call
 * closes it, re-enables the menu that was under it and forwards the pressed button to the callback
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvvaRio
{
	// ダイアログの種類
	public enum DialogType
	{
		YESNO,
		OK,
	}

	/// <summary>
	/// ダイアログ. 子の"Message"(Text)に文を出し、"Yes"と"No"か"OK"のボタンを出す.
	/// 押されたボタンは呼び出し元にOnButtonPressedで渡し、ダイアログは閉じる.
	/// </summary>
	public class UI_Dialog : Menu
	{
		private GameObject mCallBack;	// 結果を送るオブジェクト
		private Menu mUnder;			// 下にあるメニュー
		private bool mIsSetUp;			// 表示中

		// 始動
		public bool SetUp(DialogType iType, GameObject iCallBackObject, string iMessage)
		{
			// 表示中のダイアログは他の要求に使わない
			if (mIsSetUp) return false;
			mIsSetUp = true;
			mCallBack = iCallBackObject;
			mUnder = GetParent();
			transform.FindChild("Message").GetComponent<Text>().text = iMessage;
			transform.FindChild("Yes").gameObject.SetActive(iType == DialogType.YESNO);
			transform.FindChild("No").gameObject.SetActive(iType == DialogType.YESNO);
			transform.FindChild("OK").gameObject.SetActive(iType == DialogType.OK);
			// 終了ダイアログはBootMenuされないのでここで表示する
			gameObject.SetActive(true);
			return true;
		}

		// ボタンを押下した通知を受け取る
		public override bool OnButtonPressed(ButtonController iButton)
		{
			// && binds before ||, so a press is ignored when no dialog is shown, or when it is an
			// ESCAPE press and IsEscape is false.
			if (!mIsSetUp || iButton.Type == ButtonController.ButtonType.ESCAPE && !IsEscape()) return false;
			mIsSetUp = false;
			Terminate();
			if (mUnder != null) mUnder.SetEnable(true);
			// With DontRequireReceiver, a callback object that has no OnButtonPressed raises no
			// error.
			if (mCallBack != null) mCallBack.SendMessage("OnButtonPressed", iButton, SendMessageOptions.DontRequireReceiver);
			return true;
		}
	}
}
