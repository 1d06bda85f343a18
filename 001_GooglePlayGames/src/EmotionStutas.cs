using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 表情用データ
/// 表示用のスプライトと表情のテクスチャ文字列
/// </summary>
[ System.Serializable ]
public class EmotionStutas
{
	public Sprite emotion;		//表示用スプライト
	public string poseName = string.Empty;		// Animatorの文字列
	public string textureName = string.Empty;	// Shaderの文字列
	/// <summary>
	/// Each value is a rarity evaluation timing, as an integer.
	/// </summary>
	public List<int> evaluation = new List<int>();		// レアリティの評価タイミング
}
