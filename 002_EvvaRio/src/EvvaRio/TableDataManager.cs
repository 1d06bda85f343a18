/*
 * Each table is parsed from JSON on first use and kept in a static dictionary for the rest of the
 * run, keyed by table name and row type. Find scans rows in order and compares the ToString of the
 * public field ID, so T needs such a field. Search returns a new list, so reversing it leaves the
 * cached order intact.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using LitJson;

namespace EvvaRio
{
	/// <summary>
	/// マスターデータ. Resources/table/<表名>.json（行オブジェクトの配列）を読む.
	/// 表ごとに1つのリストを保持するので、同じIDは同じインスタンスになる.
	/// </summary>
	public class TableDataManager
	{
		private const string TABLE_PATH_FORMAT = "table/{0}";

		private static Dictionary<string, IList> sTables = new Dictionary<string, IList>();

		// IDの文字列が一致する行（なければnull）
		public T Find<T>(string iTable, string iID)
		{
			FieldInfo lField = typeof(T).GetField("ID");
			foreach (T lRow in GetTable<T>(iTable))
			{
				if (lField.GetValue(lRow).ToString() == iID) return lRow;
			}
			return default(T);
		}

		// 全ての行（isReverseなら逆順）
		public List<T> Search<T>(string iTable, bool isReverse)
		{
			List<T> lList = new List<T>(GetTable<T>(iTable));
			if (isReverse) lList.Reverse();
			return lList;
		}

		// 表を読み込む（一度だけ）
		private List<T> GetTable<T>(string iTable)
		{
			// 同じ表を別の行クラスで読むこともあるので、行クラスごとに保持する
			string lKey = iTable + "/" + typeof(T).Name;
			if (!sTables.ContainsKey(lKey))
			{
				TextAsset lText = Resources.Load<TextAsset>(string.Format(TABLE_PATH_FORMAT, iTable));
				sTables[lKey] = JsonMapper.ToObject<List<T>>(lText.text);
			}
			return (List<T>)sTables[lKey];
		}
	}
}
