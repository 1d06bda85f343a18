/*
 * Localized text rows, looked up by ID in the gamestrings table and chosen by Game's current
 * language.
 */
using UnityEngine;
using System;

namespace EvvaRio
{
	public class GameString
	{
		public String ID;
		public String Japanese;
		public String English;

		// 文字列を取得
		public static String GetString(String iID)
		{
			return GetString(iID, String.Empty);
		}

		// 文字列を取得
		public static String GetString(String iID, String iDefault, params object[] iParams)
		{
			// The looked-up text is used as the format string, so a placeholder index beyond
			// iParams makes String.Format throw FormatException.
			return String.Format(GetString(iID, iDefault), iParams);
		}

		// 文字列を取得
		public static String GetString(String iID, String iDefault)
		{
			GameString lString = new TableDataManager().Find<GameString>("gamestrings", iID);

			if(lString != null)
			{
				switch(Game.GetLanguage())
				{
				case Language.Japanese:return lString.Japanese;
				case Language.English:return lString.English;
				}
			}

			// Reached when the ID is not found or when the language is neither Japanese nor
			// English.
			return iDefault;
		}
	}
}
