using UnityEngine;
using System.Collections.Generic;

// Jsonで渡すパラメータを管理するクラス
public class JsonParameter
{
	private Dictionary<string, object> mParameter;

	// コンストラクタ
	public JsonParameter()
	{
		mParameter = new Dictionary<string, object>();
	}

	// コンストラクタ
	public JsonParameter(string iJsonData)
	{
		SetParameter(iJsonData);
	}

	// パラメータを更新
	public void SetParameter(string iJsonData)
	{
		mParameter = LitJson.JsonMapper
			.ToObject<Dictionary<string, object>>(iJsonData);
	}

	// パラメータを追加
	public void Add(string iName, object iValue)
	{
		if(Is(iName))
		{
			mParameter[iName] = iValue;
		}
		else
		{
			mParameter.Add(iName, iValue);
		}
	}

	// Jsonフォーマットに変換
	public string GetSerialize()
	{
		return LitJson.JsonMapper.ToJson(mParameter);
	}

	// 指定した名前のデータがあるかを返す
	public bool Is(string iName)
	{
		return mParameter.ContainsKey(iName);
	}

	// 指定した名前のオブジェクトを取得
	public object Get(string iName)
	{
		// Throws KeyNotFoundException for a missing name; check with Is first.
		return mParameter[iName];
	}

	// 指定した名前のintを取得
	public int GetInt(string iName)
	{
		// LitJson yields small integers as int and large ones as long, so the value is converted.
		return System.Convert.ToInt32(Get(iName));
	}

	// 指定した名前のlongを取得
	public long GetLong(string iName)
	{
		return System.Convert.ToInt64(Get(iName));
	}

	// 指定した名前のboolを取得
	public bool GetBool(string iName)
	{
		return (bool)Get(iName);
	}

	// 指定した名前のstringを取得
	public string GetString(string iName)
	{
		return (string)Get(iName);
	}
}
