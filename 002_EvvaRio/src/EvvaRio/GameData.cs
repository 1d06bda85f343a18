/*
 * Persists settings and Player progress in Unity PlayerPrefs under fixed string keys. Load reads
 * the version, the first-login flag and the sound settings, then calls PlayerDataLoad, which
 * passes each stored value into Player through setters and falls back to defaults for absent keys.
 * Save and PlayerDataSave write the same values back from the matching getters. Lists are stored
 * as a count key plus one key per index, formed by appending the index to a base key. Initialize
 * loads on startup, pause and quit events save, and Reset wipes all prefs, then reloads defaults
 * and writes them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EvvaRio;

namespace EvvaRio
{
	public class GameData : EL_Singleton<GameData>
	{
		/// <summary>
		/// Each constant names a stored value, and the load and save paths must use the same
		/// constant; changing a string's spelling orphans data already saved under the old one.
		/// </summary>
		private const String KEY_VERSION = "Ver";
		private const String KEY_FIRST_LOGIN = "FirstLogin";
		private const String KEY_BGM_VOLUME = "BGMVolume";
		private const String KEY_BGM_ENABLE = "BGMEnable";
		private const String KEY_SE_VOLUME = "SEVolume";
		private const String KEY_SE_ENABLE = "SEEnable";
		// 前回クリアしたポイント
		private const String KEY_LAST_ROOM = "LastStage";
		private const String KEY_LAST_LOCATOR = "LastLocator";
		// プレイヤーのアイテム情報
		private const String KEY_ITEM_NUM = "ItemNum";
		// ギミック情報
		private const String KEY_GIMMICK_NUM = "GimmickNum";
		// プレイヤーのアイテム情報
		private const String KEY_ITEM = "Item{0}";

		private const String PREFIX_GIMMICK = "Gimmick{0}";
		private const String KEY_ID = "ID";
		private const String KEY_FLAG = "Flag";
		private const String KEY_PERSONAL_BEST = "PersonalBast";

		private const String KEY_COIN = "Coin";

		/// <summary>
		/// Together with the next two keys this stores two parallel lists. Index i of the item list
		/// pairs with index i of the number list, under keys like AcquisitionItem0 and its matching
		/// number key, and ItemCount holds their length.
		/// </summary>
		private const String KEY_ACQUISITION_ITEM = "AcquisitionItem";
		private const String KEY_ACQUISITION_NUMBER = "AcquisitionNumer";
		private const String KEY_ITEM_COUNT = "ItemCount";

		private const String KEY_CATEGORY_ID = "CategoryID";

		private const String KEY_CHARACTER_ID = "CharacterID";

		private const String KEY_TOTAL_SCORE = "TotalScore";

		private const String KEY_TOTAL_COIN = "TotalCoin";

		private const String KEY_PLAY_COUNT = "PlayCount";

		private const String KEY_DIETYPE_ARROW = "DieTypeArrow";

		private const String KEY_DIETYPE_SLASH = "DieTypeSlash";

		private const String KEY_DIETYPE_FLAME = "DieTypeFlame";

		private const String KEY_DIETYPE_THUNDER = "DieTypeThunder";

		private const String KEY_DIETYPE_RIVER = "DieTypeRiver";

		private const String KEY_DIETYPE_FLOWED = "DieTypeFlowed";

		private const String KEY_DIETYPE_DEADLINE = "DieTypeDeadLine";

		private const String KEY_DIETYPE_WIND = "DieTypeWind";

		private const String KEY_OPENCHEST_COUNT = "OpenChestCount";

		private const String KEY_IS_SOUNDPLAY = "IsSoundPlay";

		private const String KEY_IS_TABLET = "IsTablet";

		private const String KEY_IS_FIRST_UNITYADS = "IsFirstUnityAds";

		private const String KEY_IS_FIRST_PLSY = "IsFirstPlay";

		/// <summary>
		/// The new-item list follows the same pattern: one key per index, with NewItemCount holding
		/// the length.
		/// </summary>
		private const String KEY_NEW_ITEMS = "NewItemsID";
		private const String KEY_NEW_ITEMS_COUNT = "NewItemCount";

		private const String KEY_CAN_PUSH = "CanPush";
		
		/// <summary>
		/// Holds a DateTime as invariant-culture text; an absent key reads back as an empty string
		/// and is skipped on load.
		/// </summary>
		private const String KEY_LASTTIME_GIFT = "LastTimeGift";

		private const String KEY_LASTOPEN = "LastOpenCharacter";

		private const String KEY_WAS_LOGIN = "WasLogin";

		private const String KEY_ISENDREVIEW = "IsEndReview";

		private const String KEY_LATERPUSH = "LaterPush";
		
		private const String KEY_LASTTIME_REVIEW = "lastTimeReview";

		/// <summary>
		/// A float list stored one key per index, with its length under progressCount.
		/// </summary>
		private const String KEY_GOOGLEPLAYPROGRESS = "googlePlayProgress";
		private const String KEY_PROGRESSCOUNT = "progressCount";

		private const String KEY_PERSONALBEST_STANDARD = "personalbestStandard";

		private const String KEY_TREASURE_BEST = "treasureBest";

		private const String KEY_TREASUREBEST_STANDARD = "treasurebestStandard";

		private const String KEY_OPENSKILLCHARACTER = "opneSkillCharacter";
		private const String KEY_OPENSKILLCOUNT = "opneSkillCount";

		private const String KEY_TUTORIALNUMBERS = "tutorialNumbers";

		private const String KEY_ENDSKILLOPEN = "skillOpenTutorial";

		private const String KEY_TUTORIALNUMBER = "tutorialNumber";

		// 初期化
		public void Load()
		{
			String lVersion = Game.GetVersion();
			// The default is the running version, so a first launch with no saved key compares as
			// equal.
			String lSavedVersion = GetString(KEY_VERSION, lVersion);
			if(lVersion != lSavedVersion)
			{
			}
			// 初回起動判定
			Game.SetFirstLogin(GetBool(KEY_FIRST_LOGIN, true));
			// 音量を設定
			SoundManager.GetInstance().SetBGMVolume(GetFloat(KEY_BGM_VOLUME, 0.5f));
			SoundManager.GetInstance().SetSEVolume(GetFloat(KEY_SE_VOLUME, 1.0f));
			// ON/OFFを設定
			PlayerOption.GetInstance().SetBGM(GetBool(KEY_BGM_ENABLE, true));
			PlayerOption.GetInstance().SetSE(GetBool(KEY_SE_ENABLE, true));
			PlayerDataLoad();
		}

		// プレイヤーデータの初期化
		public void PlayerDataLoad()
		{
			Player.GetPlayer()
				.SetPersonalBast(GetInt(KEY_PERSONAL_BEST, 0));
			Player.GetPlayer()
				.SetPersonalBestStandard(GetInt(KEY_PERSONALBEST_STANDARD, 0));
			Player.GetPlayer()
				.SetTreasureBest(GetInt(KEY_TREASURE_BEST, 0));
			Player.GetPlayer()
				.SetTreasureBestStandard(GetInt(KEY_TREASUREBEST_STANDARD, 0));

			Player.GetPlayer()
				.SetCoin(GetInt(KEY_COIN, 0));

			List<int> lAcquisitionItem = new List<int>();
			List<int> lAcquisitionNumber = new List<int>();

			// The bound is re-read from prefs on every pass. With no saved count the default of 1
			// gives one entry, item 101 with amount 1, so a fresh player starts with that item.
			for (int i = 0; i < GetInt(KEY_ITEM_COUNT, 1); i++)
			{
				String lItemName = KEY_ACQUISITION_ITEM + i.ToString();
				String lItemNumberName = KEY_ACQUISITION_NUMBER + i.ToString();

				// Each missing index falls back on its own to 101 for the item and 1 for the
				// amount.
				lAcquisitionItem.Add(GetInt(lItemName, 101));
				lAcquisitionNumber.Add(GetInt(lItemNumberName, 1));
			}
			Player.GetPlayer()
				.SetAcquisitionItem(lAcquisitionItem);
			Player.GetPlayer()
				.SetAcquisitionNumber(lAcquisitionNumber);


			Player.GetPlayer()
				.SetCategoryID(GetInt(KEY_CATEGORY_ID, 0));

			// The default 101 is the same ID used above for missing acquired items.
			Player.GetPlayer()
				.SetCharacterID(GetInt(KEY_CHARACTER_ID, 101));

			Player.GetPlayer()
				.SetTotalScore(GetInt(KEY_TOTAL_SCORE, 0));

			Player.GetPlayer()
				.SetTotalCoin(GetInt(KEY_TOTAL_COIN, 0));

			Player.GetPlayer()
				.SetPlayCount(GetInt(KEY_PLAY_COUNT, 0));

			Player.GetPlayer()
				.SetDieTypeArrow(GetInt(KEY_DIETYPE_ARROW, 0));
			Player.GetPlayer()
				.SetDieTypeSlash(GetInt(KEY_DIETYPE_SLASH, 0));
			Player.GetPlayer()
				.SetDieTypeFlame(GetInt(KEY_DIETYPE_FLAME, 0));
			Player.GetPlayer()
				.SetDieTypeThunder(GetInt(KEY_DIETYPE_THUNDER, 0));
			Player.GetPlayer()
				.SetDieTypeRiver(GetInt(KEY_DIETYPE_RIVER, 0));
			Player.GetPlayer()
				.SetDieTypeFlowed(GetInt(KEY_DIETYPE_FLOWED, 0));
			Player.GetPlayer()
				.SetDieTypeDeadLine(GetInt(KEY_DIETYPE_DEADLINE, 0));
			Player.GetPlayer()
				.SetDieTypeWind(GetInt(KEY_DIETYPE_WIND, 0));
			Player.GetPlayer()
				.SetOpenChestCount(GetInt(KEY_OPENCHEST_COUNT, 0));

			Player.GetPlayer()
				.SetIsSoundPlay(GetBool(KEY_IS_SOUNDPLAY, true));

			Player.GetPlayer()
				.SetIsTablet(GetBool(KEY_IS_TABLET, false));

			Player.GetPlayer()
				.SetIsFirstUnityAds(GetBool(KEY_IS_FIRST_UNITYADS, true));

			List<int> lnewItemsId = new List<int>();

			// The default here is 0, so a fresh save yields an empty new-item list.
			for (int i = 0; i < GetInt(KEY_NEW_ITEMS_COUNT, 0); i++)
			{
				String lKeyName = KEY_NEW_ITEMS + i.ToString();

				lnewItemsId.Add(GetInt(lKeyName, 0));
			}
			Player.GetPlayer()
				.SetnewItemsID(lnewItemsId);

			Player.GetPlayer()
				.SetCanPushNotification(GetBool(KEY_CAN_PUSH, true));

			String lLastTimeGiftStr = GetString(KEY_LASTTIME_GIFT, String.Empty);
			// An empty string means the key was never written, so the setter is skipped and Player
			// keeps its current value. A non-empty but malformed string makes DateTime.Parse throw
			// FormatException.
			if (!lLastTimeGiftStr.Equals(String.Empty))
			{
				// Parses with the invariant culture, matching the DateTime.ToString used in
				// PlayerDataSave, so a culture change between save and load does not matter.
				DateTime lLastTimeGift = DateTime.Parse(lLastTimeGiftStr, System.Globalization.CultureInfo.InvariantCulture);
				Player.GetPlayer()
					.SetLastTimeGift(lLastTimeGift);
			}

			Player.GetPlayer()
				.SetLastOpenCharacter(GetInt(KEY_LASTOPEN, 0));

			Player.GetPlayer()
				.SetWasLogin(GetBool(KEY_WAS_LOGIN, false));


			Player.GetPlayer()
				.SetIsEndReview(GetBool(KEY_ISENDREVIEW, false));

			Player.GetPlayer()
				.SetCountLaterPush(GetInt(KEY_LATERPUSH, 0));

			String lLastTimeReviewStr = GetString(KEY_LASTTIME_REVIEW, String.Empty);
			// Same guard as the gift time: skipped when absent, and it throws on malformed text.
			if (!lLastTimeReviewStr.Equals(String.Empty))
			{
				DateTime lLastTimeReview = DateTime.Parse(lLastTimeReviewStr, System.Globalization.CultureInfo.InvariantCulture);
				Player.GetPlayer()
					.SetLastTimeReview(lLastTimeReview);
			}

			// The count is read once before the loop, unlike the item loop above, which re-reads
			// it on each pass.
			int progressCount = GetInt(KEY_PROGRESSCOUNT, 0);
			List<float> googleProgressArray = new List<float>();
			for (int i = 0; i < progressCount; i++)
			{
				String lFloatDataLoadKeyName = KEY_GOOGLEPLAYPROGRESS + i.ToString();
				googleProgressArray.Add (GetFloat(lFloatDataLoadKeyName, 0.0f));
			}
			Player.GetPlayer()
				.SetGooglePlayProgress(googleProgressArray);

			int lSkillOpenCount = GetInt(KEY_OPENSKILLCOUNT, 0);
			List<int> lSkillOpenArray = new List<int>();
			for (int i = 0; i < lSkillOpenCount; i++)
			{
				String lSkillLoadKeyName = KEY_OPENSKILLCHARACTER + i.ToString();
				lSkillOpenArray.Add(GetInt(lSkillLoadKeyName, 0));
			}
			Player.GetPlayer()
				.SetSkillOpenCharacter(lSkillOpenArray);

			Player.GetPlayer()
				.SetTutorialNumbers(GetInt(KEY_TUTORIALNUMBERS, 0));

			Player.GetPlayer()
				.SetEndSkillOpenTutorial(GetBool(KEY_ENDSKILLOPEN, false));
		}
		// セーブ
		public void Save()
		{
			// The parameterless form used by the pause and quit handlers and by Reset.
			this.Save(false);
		}

		// セーブ
		public void Save(bool iForce)
		{
			// Written on each save, so the next Load compares the running version with the one
			// last saved.
			SetString(KEY_VERSION, Game.GetVersion());

			SetBool(KEY_FIRST_LOGIN, Game.IsFirstLogin());
			// 音量を保存
			SetFloat(KEY_BGM_VOLUME, SoundManager.GetInstance().GetBGMVolume());
			SetFloat(KEY_SE_VOLUME, SoundManager.GetInstance().GetSEVolume());
			// ON/OFFを保存
			SetBool(KEY_BGM_ENABLE, PlayerOption.GetInstance().mBGM);
			SetBool(KEY_SE_ENABLE, PlayerOption.GetInstance().mSE);

			PlayerDataSave();
		}

		// プレイヤーデータをセーブ
		public void PlayerDataSave()
		{
			SetInt(KEY_PERSONAL_BEST, Player.GetPlayer().GetPersonalBast());

			SetInt(KEY_PERSONALBEST_STANDARD, Player.GetPlayer().GetPersonalBestStandard());

			SetInt(KEY_TREASURE_BEST, Player.GetPlayer().GetTreasureBest());
			SetInt(KEY_TREASUREBEST_STANDARD, Player.GetPlayer().GetTreasureBestStandard());

			SetInt(KEY_COIN, Player.GetPlayer().GetCoin());

			// Only the item list's length is stored. The number list is read at the same indices
			// below, so it must have at least as many entries or indexing throws
			// ArgumentOutOfRangeException.
			SetInt(KEY_ITEM_COUNT, Player.GetPlayer().GetAcquisitionItem().Count);

			SetInt(KEY_CATEGORY_ID, Player.GetPlayer().GetCategoryID());

			SetInt(KEY_CHARACTER_ID, Player.GetPlayer().GetCharacterID());

			SetInt(KEY_TOTAL_SCORE, Player.GetPlayer().GetTotalScore());

			SetInt(KEY_TOTAL_COIN, Player.GetPlayer().GetTotalCoin());

			SetInt(KEY_PLAY_COUNT, Player.GetPlayer().GetPlayCount());

			SetInt(KEY_DIETYPE_ARROW, Player.GetPlayer().GetDieTypeArrow());
			SetInt(KEY_DIETYPE_SLASH, Player.GetPlayer().GetDieTypeSlash());
			SetInt(KEY_DIETYPE_FLAME, Player.GetPlayer().GetDieTypeFlame());
			SetInt(KEY_DIETYPE_THUNDER, Player.GetPlayer().GetDieTypeThunder());
			SetInt(KEY_DIETYPE_RIVER, Player.GetPlayer().GetDieTypeRiver());
			SetInt(KEY_DIETYPE_FLOWED, Player.GetPlayer().GetDieTypeFlowed());
			SetInt(KEY_DIETYPE_DEADLINE, Player.GetPlayer().GetDieTypeDeadLine());
			SetInt(KEY_DIETYPE_WIND, Player.GetPlayer().GetDieTypeWind());

			SetInt(KEY_OPENCHEST_COUNT, Player.GetPlayer().GetOpneChestCoutn());

			SetBool(KEY_IS_SOUNDPLAY, Player.GetPlayer().GetIsSoundPlay());

			SetBool(KEY_IS_TABLET, Player.GetPlayer().GetIsTablet());

			SetBool(KEY_IS_FIRST_UNITYADS, Player.GetPlayer().GetIsFirstUnityAds());

			// Only indices below the current count are written. Keys left over from a longer
			// earlier list stay in prefs, but Load never reads past the saved count.
			for(int i = 0; i < Player.GetPlayer().GetAcquisitionItem().Count; i++)
			{
				String lAcquisitionItemKeyName = KEY_ACQUISITION_ITEM + i.ToString();
				String lAcquisitionItemNumberKeyName = KEY_ACQUISITION_NUMBER + i.ToString();

				SetInt(lAcquisitionItemKeyName, Player.GetPlayer().GetAcquisitionItem()[i]);

				SetInt(lAcquisitionItemNumberKeyName, Player.GetPlayer().GetAcquisitionNumber()[i]);

			}

			for (int i = 0; i < Player.GetPlayer().GetnewItemsID().Count; i++)
			{
				String lSaveKeyName = KEY_NEW_ITEMS + i.ToString();

				SetInt(lSaveKeyName, Player.GetPlayer().GetnewItemsID()[i]);
			}
			// Load reads this count first to know how many NewItemsID keys to fetch.
			SetInt(KEY_NEW_ITEMS_COUNT, Player.GetPlayer().GetnewItemsID().Count);

			SetBool(KEY_CAN_PUSH, Player.GetPlayer().GetCanPushNotification());

			// Unlike the load side, this writes the time every time, so after any save the gift
			// key is non-empty and Load will parse it.
			String lTime = Player.GetPlayer().GetLastTimeGift().ToString(System.Globalization.CultureInfo.InvariantCulture);
			SetString(KEY_LASTTIME_GIFT, lTime);

			SetInt(KEY_LASTOPEN, Player.GetPlayer().GetLastOpenCharacter());

			SetBool(KEY_WAS_LOGIN, Player.GetPlayer().GetWasLogin());


			SetBool(KEY_ISENDREVIEW, Player.GetPlayer().GetIsEndReview());

			SetInt(KEY_LATERPUSH, Player.GetPlayer().GetCountLaterPush());

			String lReview = Player.GetPlayer().GetLastTimeReview().ToString(System.Globalization.CultureInfo.InvariantCulture);
			SetString(KEY_LASTTIME_REVIEW, lReview);

			SetInt(KEY_PROGRESSCOUNT, Player.GetPlayer().GetGooglePlayProgress().Count);
			for (int i = 0; i < Player.GetPlayer().GetGooglePlayProgress().Count; ++i)
			{
				String lFloatSaveName = KEY_GOOGLEPLAYPROGRESS + i.ToString();
				SetFloat (lFloatSaveName, Player.GetPlayer().GetGooglePlayProgress()[i]);
			}

			SetInt(KEY_OPENSKILLCOUNT, Player.GetPlayer().GetSkillOpenCharacter().Count);
			for (int i = 0; i < Player.GetPlayer().GetSkillOpenCharacter().Count; i++)
			{
				String lSaveSkillOpenName = KEY_OPENSKILLCHARACTER + i.ToString();
				SetInt (lSaveSkillOpenName, Player.GetPlayer().GetSkillOpenCharacter()[i]);
			}

			SetInt(KEY_TUTORIALNUMBERS, Player.GetPlayer().GetTutorialNumbers());

			SetBool(KEY_ENDSKILLOPEN, Player.GetPlayer().GetEndSkillOpenTutorial());
		}

		// 初期化
		public void Reset()
		{
			// 保存情報を削除
			PlayerPrefs.DeleteAll();
			// データを読み込み
			this.Load();
			// データを保存
			this.Save();
		}
		// 指定したキーを削除
		public void DeleteKey(String iKey)
		{
			// Removes a single stored key; Player's in-memory values stay as they are until the
			// next PlayerDataLoad.
			PlayerPrefs.DeleteKey(iKey);
		}
		// 初期化
		protected override void Initialize()
		{
			// Loading at initialization means Player, SoundManager and PlayerOption must already
			// be obtainable when this singleton is set up.
			Load();
		}

		// ポーズ
		private void OnApplicationPause(bool iPauseStatus)
		{
			// Saves only when the app goes to the background (true), not when it resumes. On
			// mobile, a backgrounded app can be ended without OnApplicationQuit, and this save
			// covers that case.
			if (iPauseStatus == true)
			{
				Save();
			}
		}

		// 終了
		private void OnApplicationQuit()
		{
			Save();
		}

		// 数値をセット
		private void SetInt(String iKey, int iValue)
		{
			PlayerPrefs.SetInt(iKey, iValue);
		}

		// 小数をセット
		private void SetFloat(String iKey, float iValue)
		{
			PlayerPrefs.SetFloat(iKey, iValue);
		}

		// 文字列をセット
		private void SetString(String iKey, String iValue)
		{
			PlayerPrefs.SetString(iKey, iValue);
		}

		// ブール値をセット
		private void SetBool(String iKey, bool iValue)
		{
			// PlayerPrefs has no bool type, so bools are stored as 1 for true and 0 for false.
			SetInt(iKey, (iValue == true) ? 1 : 0);
		}

		// 整数をセット
		private void SetInt(String iPrefix, String iKey, int iValue)
		{
			// Prefix and key are joined with no separator, so ("Coin", "X") writes to the key
			// "CoinX".
			SetInt(iPrefix + iKey, iValue);
		}

		// 小数をセット
		private void SetFloat(String iPrefix, String iKey, float iValue)
		{
			SetFloat(iPrefix + iKey, iValue);
		}

		// 文字列をセット
		private void SetString(String iPrefix, String iKey, String iValue)
		{
			SetString(iPrefix + iKey, iValue);
		}

		// ブール値をセット
		private void SetBool(String iPrefix, String iKey, bool iValue)
		{
			SetBool(iPrefix + iKey, iValue);
		}

		// 値を読み込み
		private int GetInt(String iKey, int iDefaultValue)
		{
			// PlayerPrefs returns the given default when the key is absent; every load in this
			// class falls back this way.
			return PlayerPrefs.GetInt(iKey, iDefaultValue);
		}

		// 値を読み込み
		private float GetFloat(String iKey, float iDefaultValue)
		{
			return PlayerPrefs.GetFloat(iKey, iDefaultValue);
		}

		// 値を読み込み
		private String GetString(String iKey, String iDefaultValue)
		{
			return PlayerPrefs.GetString(iKey, iDefaultValue);
		}

		// 値を読み込み
		private bool GetBool(String iKey, bool iDefaultValue)
		{
			// The default is encoded as 1 or 0 before the lookup, and any nonzero stored int reads
			// as true, so a stored 2 is true.
			return (GetInt(iKey, (iDefaultValue == true) ? 1 : 0) == 0) ? false: true;
		}

		// 値を読み込み
		private int GetInt(String iPrefix, String iKey, int iDefaultValue)
		{
			return GetInt(iPrefix + iKey, iDefaultValue);
		}

		// 値を読み込み
		private bool GetBool(String iPrefix, String iKey, bool iDefaultValue)
		{
			return GetBool(iPrefix + iKey, iDefaultValue);
		}

		// 値を読み込み
		private float GetFloat(String iPrefix, String iKey, float iDefaultValue)
		{
			return GetFloat(iPrefix + iKey, iDefaultValue);
		}

		// 値を読み込み
		private String GetString(String iPrefix, String iKey, String iDefaultValue)
		{
			return GetString(iPrefix + iKey, iDefaultValue);
		}
	}
}
