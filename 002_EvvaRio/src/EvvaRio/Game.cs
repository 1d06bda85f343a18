/*
 * Holds game-wide state in static fields: boot mode, version, language, login and tutorial flags,
 * time scale and pause. It also provides ratio helpers that are safe with a zero maximum.
 * SetTimeScale and SetPause each store their value and then call UpdateTimeScale, which pushes the
 * result into Unity's Time.timeScale. Initialize, an override from the EL_Singleton base, resets
 * time scale, pause, boot mode, version and language, so values set before it runs are
 * overwritten.
 */
using UnityEngine;
using EvvaRio;

namespace EvvaRio
{
	public class Game : EL_Singleton<Game>
	{
		public enum BootMode
		{
			DEBUG,
			SEMIFINAL,
			RELEASE,
		}

		/// <summary>
		/// Kept separate from the pause flag so that unpausing restores the chosen speed rather
		/// than 1.
		/// </summary>
		private static float mTimeScale = 1.0f;
		private static bool mIsPause = false;

		private static bool mIsFirstLogin = true;
		private static bool mIsTutorial;
		private static string mVersion = "1.0.0";

		/// <summary>
		/// Reads as DEBUG, the first enum member, until Initialize or SetBootMode assigns it;
		/// GameDebug and GoogleAnalytics branch on it.
		/// </summary>
		private static BootMode mBootMode;
		private static Language mLanguage;

		public static bool IsDebug()
		{
			return mBootMode == BootMode.DEBUG;
		}

		public static string GetVersion()
		{
			return mVersion;
		}

		public static BootMode GetBootMode()
		{
			return mBootMode;
		}

		public static Language GetLanguage()
		{
			return mLanguage;
		}

		public static float GetTimeScale()
		{
			return mTimeScale;
		}

		public static bool GetPause()
		{
			return mIsPause;
		}

		public static bool IsFirstLogin()
		{
			return mIsFirstLogin;
		}

		public static bool IsTutorial()
		{
			return mIsTutorial;
		}

		public static void SetVersion(string iVersion)
		{
			mVersion = iVersion;
		}

		public static void SetBootMode(BootMode iMode)
		{
			mBootMode = iMode;
		}

		public static void SetLanguage(Language iLanguage)
		{
			mLanguage = iLanguage;
		}

		public static void SetTimeScale(float iScale)
		{
			mTimeScale = iScale;
			UpdateTimeScale();
		}

		public static void SetPause(bool iPause)
		{
			mIsPause = iPause;
			UpdateTimeScale();
		}

		public static void SetFirstLogin(bool iIsFirst)
		{
			mIsFirstLogin = iIsFirst;
		}

		public static void SetTutorial(bool iIsTutorial)
		{
			mIsTutorial = iIsTutorial;
		}

		public static float GetRate(int iValue, int iMaxValue)
		{
			if(iMaxValue == 0)
				return 0.0f;
			// Casting before dividing keeps the fraction, so GetRate(1, 4) is 0.25 rather than
			// integer 0; a zero maximum returns 0 instead of throwing DivideByZeroException.
			return (float)iValue / iMaxValue;
		}

		public static float GetRate(int iValue, float iMaxValue)
		{
			if(iMaxValue == 0.0f)
				return 0.0f;
			return iValue / iMaxValue;
		}

		// 係数を取得(float / float)
		public static float GetRate(float iValue, float iMaxValue)
		{
			if(iMaxValue == 0.0f)
				return 0.0f;
			return iValue / iMaxValue;
		}

		// 係数を取得(float / int)
		public static float GetRate(float iValue, int iMaxValue)
		{
			if(iMaxValue == 0)
				return 0.0f;
			return iValue / iMaxValue;
		}

		// 初期化
		protected override void Initialize()
		{
			mTimeScale = 1.0f;
			mIsPause = false;
			mBootMode = BootMode.DEBUG;
			mVersion = "v1.0.0";
			mLanguage = Language.Japanese;
		}

		// タイムスケールを更新
		public static void UpdateTimeScale()
		{
			// Pause wins over scale: SetTimeScale(2) while paused leaves Time.timeScale at 0, and
			// a later SetPause(false) applies the stored 2.
			Time.timeScale = (mIsPause) ? 0.0f : mTimeScale;
		}
	}
}
