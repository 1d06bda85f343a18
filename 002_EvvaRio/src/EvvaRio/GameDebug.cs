/*
 * Static debug helpers: log output that is silenced only in RELEASE boot mode, plus opening and
 * closing the debug menu through MenuManager while tracking whether it is open.
 */
using UnityEngine;
using System;
using EvvaRio;

// Debug周りをまとめたクラス
namespace EvvaRio
{
	public class GameDebug
	{
		private const String DEBUG_MENU_NAME = "Menu_Debug";
		private static bool mIsBoot;

		// Debugメニューが起動しているかを取得
		public static bool IsBoot()
		{
			return mIsBoot;
		}

		// Debugログを出力
		public static void Log(String iMessage)
		{
			// SEMIFINAL and DEBUG builds both log; only RELEASE is silent.
			if(Game.GetBootMode() != Game.BootMode.RELEASE)
			{
				Debug.Log(iMessage);
			}
		}

		// Debugログを出力
		public static void LogError(String iMessage)
		{
			if(Game.GetBootMode() != Game.BootMode.RELEASE)
			{
				Debug.LogError(iMessage);
			}
		}

		// Debugメニューを起動
		public static bool BootDebugMenu(GameObject iResume)
		{
			mIsBoot = MenuManager.BootChildMenu(DEBUG_MENU_NAME);
			return mIsBoot;
		}

		// Debugメニューを終了
		public static bool TerminateDebugMenu()
		{
			Menu lDebugMenu = MenuManager.GetMenu<Menu>(DEBUG_MENU_NAME, false);
			// If the menu is missing or not booted, nothing is changed and mIsBoot keeps its
			// previous value.
			if(lDebugMenu != null && lDebugMenu.IsBoot())
			{
				mIsBoot = false;
				lDebugMenu.Terminate();
				return true;
			}
			return false;
		}
	}
}
