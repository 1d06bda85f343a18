/*
 * Manages effects and icons for two slots: a picked-up instant item and the player's own skill
 * item. Start loads a base effect prefab, a break effect prefab and an icon sprite for every
 * ItemSkillIcon entry, keyed by id. SetEffects spawns the base effect when an item is picked up.
 * DestroyStartEffects replaces it with the break effect and starts that slot's timer; the skill
 * slot does the same through BreakEffect. Update counts each slot up to destroyTime, then removes
 * its effect. A grey overlay follows canUseSkill.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/* 各種ｴﾌｪｪｪｪｪｪクトの情報を構造体にまとめるもの */
[System.Serializable]
public class Effects
{
	/// <summary>
	/// The key that SelectEffect matches against IconNum or a skill number.
	/// </summary>
	public int id;
	public string Name;
	
	public GameObject baseEffects;
	public GameObject breakEffects;

	public Sprite icon;

	/* 各種情報を設定する関数 */
	public Effects (int id = 0, string name = "", GameObject baseobj = null, GameObject breakobj = null, Sprite icon = null)
	{
		this.id = id;
		this.Name = name;
		this.baseEffects = baseobj;
		this.breakEffects = breakobj;
		this.icon = icon;
	}
}

/* ｴﾌｪｪｪｪｪｪｸﾄの進行状況をまとめるもの */
public class EffectStatus
{
	public float countTime { get; set; }	//	現在の時間
	public bool canCount { get; set; }	//	効果時間を始めてよいかの判定
	public GameObject effect { get; set; }	//	生成されたｴﾌｪｪｪ

	public EffectStatus ()
	{
		
	}
}

/* ｴﾌｪｪｪｪｪｪｸﾄを制御する */
public class InstantItemSkillEffects : MonoBehaviour
{

	/// <summary>
	/// Seconds a slot keeps its effect after counting starts; both slots share this value.
	/// </summary>
	public float destroyTime; //	効果終了時に過ぎる時間
	/// <summary>
	/// Prepended directly to each entry's Icon name, so any folder separator has to be part of this
	/// value.
	/// </summary>
	public string iconPath; //	アイコン画像のパス
	public string effectPath; //	ｴﾌｪｪｪｪｪｪｸﾄ画像のパス

	public InstantItemSkillIcon icon;	//	ｱｲｺﾝの制御
	public InstantItemSkillIcon skillIcon;	//	ｱｲｺﾝの制御
	public GameObject grey;	//	灰色画像の制御
	
	private List<Effects> effects;
	private bool canUseSkill;
	/// <summary>
	/// Holds the canUseSkill value from the last grey refresh. Once it is true, the refresh at the
	/// end of EffectUpdate stops running.
	/// </summary>
	private bool isOpneGrey;

	public float flashStartRemainingTime = 1;	//	点滅開始残り時間
	
	/* 初期化時に呼ばれる関数 */
	void Start ()
	{

		if (grey != null) {
			grey.SetActive (false);	
		}

		/* パスが設定されていなかったらエラーを投げる */
		if (iconPath == null) {
			Debug.LogError ("アイコンのパスが指定されていません");		
		}
		
		if (effectPath == null) {
			Debug.LogError ("エフェクトのパスが指定されていません");		
		}

		/* 設定された情報を取得 */
		List<ItemSkillIcon> modelInfo = ItemSkillIcon.GetItemSkillIconList ();

		/* 全て取得して、ﾘｽﾄにそれぞれの情報を設定する */
		effects = new List<Effects> ();
		foreach (ItemSkillIcon m in modelInfo) {
			// Missing assets load as null. They are stored as they are, and later code skips them
			// through its null checks.
			GameObject baseEffect = Resources.Load (effectPath + m.Effect) as GameObject;
			GameObject breakEffect = Resources.Load (effectPath + m.EndEffect) as GameObject;
			Sprite icon = Resources.Load<Sprite> (iconPath + m.Icon);
			effects.Add (new Effects (m.ID, m.Name, baseEffect, breakEffect, icon));
		}
	}

	/* 更新するたびに呼ばれる */
	void Update ()
	{
		/* ｴﾌｪｪｪｪｪｪｸﾄの管理 */
		EffectUpdate (itemEffect, icon);
		// Passing false selects the skill slot, which shows the grey overlay instead of clearing
		// an icon.
		EffectUpdate (skillEffect, skillIcon, false);
	}

	/// <summary>
	/// These are created together with the component, so Update never sees them as null.
	/// </summary>
	private EffectStatus itemEffect = new EffectStatus ();	//	投擲ｱｲﾃﾑの効果
	private EffectStatus skillEffect = new EffectStatus ();	//	自分のｱｲﾃﾑの効果

	private InstantItem instantItem = new InstantItem ();	//	それぞれの情報を構造体にしたものの保存用

	/* ｱｲﾃﾑのｴﾌｪｪｪｪｪｪｸﾄを割る */
	public void DestroyStartEffects ()
	{ 
		// The break effect is spawned only when an effect exists. canCount is set either way, so
		// the timer starts and the item icon is hidden on the next frame.
		if (itemEffect.effect != null) {
			Destroy (itemEffect.effect);	//	もともとあったｴﾌｪｪｪｪｪｪｸﾄを削除
			Effects effect = SelectEffect (instantItem.IconNum);
			if (effect.breakEffects != null) {
				itemEffect.effect = Instantiate (effect.breakEffects);	//	ｴﾌｪｪｪｪｪｪｸﾄを生成
				itemEffect.effect.transform.SetParent (transform);	//	親を見ているものに設定
				itemEffect.effect.transform.position = transform.position;	//	親の場所に移動
			}
		}
		itemEffect.canCount = true;	//	計測する許可を与える
	}

	/* 拾った瞬間にｴﾌｪｪｪｪｪｪｸﾄを設定する */
	public void SetEffects (InstantItem item)
	{
		instantItem = item;
		
		// An unknown IconNum gives the empty fallback entry, whose prefabs are null.
		Effects effect = SelectEffect (instantItem.IconNum);

		/* もともとエフェクトがあったら削除 */
		if (itemEffect.effect != null) {
			Destroy (itemEffect.effect);
			icon.SetIsFlashing (false);
		}

		/* 名前が空じゃ無い場合 */
		if (instantItem.Name != null && instantItem.Name != string.Empty) {
			/* エフェクトの生成 */
			if (effect.baseEffects != null) {
				itemEffect.effect = Instantiate (effect.baseEffects);	//	投擲ｱｲﾃﾑのｴﾌｪｪｪｪｪｪｸﾄの設定
				itemEffect.effect.transform.SetParent (transform);	//	親を見ているものに設定
				itemEffect.effect.transform.position = transform.position;	//	親の場所に移動
			}
			
			
			
			/* ｱｲｺﾝを設定(画像が生成されていたら) */
			if (effect.icon != null && instantItem.Name != null) {
				icon.SetIcons (effect.icon);
			} 
			
			// Stops counting so the pick-up effect stays until DestroyStartEffects starts the
			// timer.
			itemEffect.countTime = 0;	//	経過時間の初期化
			itemEffect.canCount = false;
		}
	}

	/* 自分のスキルのｴﾌｪｪｪｪｪｪｸﾄを割る */
	public void BreakEffect (int num)
	{
		Effects effect = SelectEffect (num);

		// The earlier skill effect object is destroyed and the break effect takes its place.
		if (effect.breakEffects != null) {
			if (skillEffect.effect != null) {
				Destroy (skillEffect.effect);
			}
			skillEffect.effect = Instantiate (effect.breakEffects);
			skillEffect.effect.transform.SetParent (transform);
			skillEffect.effect.transform.position = transform.position;
			skillEffect.canCount = true;
		}
	}

	/* 自分のｱｲﾃﾑのｱｲｺﾝを出す */
	public void SetSkillIcon (int num)
	{
		Effects effect = SelectEffect (num);

		/* ｱｲｺﾝの設定 */
		if (effect.icon != null) {
			skillIcon.gameObject.SetActive (true);
			skillIcon.SetIcons (effect.icon);
		}
	}

	/* 点滅開始時間の確認 */
	public void CheackFlashingTime (float time)
	{
		// With EffectTime 5 and flashStartRemainingTime 1, flashing starts once time reaches 4.
		if (instantItem.EffectTime - time <= flashStartRemainingTime)
			icon.SetIsFlashing (true);
	}

	/* ｱｲｺﾝと自身を全て破棄する */
	public void DestroyAllEffects ()
	{
		Destroy (icon.gameObject);
		Destroy (skillIcon.gameObject);
		Destroy (gameObject);	//	ｵﾌﾞｼﾞｪｸﾄを破棄する
	}

	/* 自分のｱｲﾃﾑのｱｲｺﾝが割り当てられているか */
	public bool GetIsSetSkillIcon ()
	{
		return skillIcon.IsSetSprite ();
	}
	
	/* 現在の設定 */
	private Effects SelectEffect (int num)
	{
		// An empty fallback entry lets callers read fields without a null check. For duplicate ids
		// the first match wins.
		Effects ef = new Effects (id : 0, name : string.Empty, baseobj: null, breakobj: null, icon: null);
		foreach (Effects e in effects) {
			if (num == e.id) {
				ef = e;
 				break;
			}
		}
		return ef;
	}

	/* 更新管理 */
	private void EffectUpdate (EffectStatus effectStatus, InstantItemSkillIcon icon, bool isInstantItem = true)
	{
		// While counting, the item slot hides its icon every frame, and the skill slot shows the
		// grey overlay.
		if (effectStatus.canCount) {
			if (isInstantItem) {
				icon.DeleteIcons ();
			
			} else {
				if (grey != null) {
					grey.SetActive (true);
				}
				
			}
			/* 設定された時間を参照して削除するか */
			if (effectStatus.countTime < destroyTime) {
				effectStatus.countTime += Time.deltaTime;
			} else {
				if (effectStatus.effect != null) {
					Destroy (effectStatus.effect);	//	ｴﾌｪｪｪｪｪｪｸﾄを削除
				}
				effectStatus.effect = null;
				effectStatus.canCount = false;
				effectStatus.countTime = 0;
			}
		}

		// While canUseSkill is false, grey is shown every frame. The first frame it is true, grey
		// is hidden and this block stops running.
		if (!isInstantItem && !isOpneGrey) {
			if (grey != null) {
				grey.SetActive (canUseSkill ? false : true);
			}
			isOpneGrey = canUseSkill;
		}
	}
	
	public Sprite GetIconSprite (int number)
	{
		Effects effect = SelectEffect (number);
		// SelectEffect returns the fallback entry for unknown numbers, so this gives that entry's
		// null icon.
		if (effect != null) {
			return effect.icon;
		}
		return null;
	}

	/* ｽｷﾙが使用出来る状態かを確認 */
	public void SetCanUseSkill (bool can)
	{
		canUseSkill = can;
	}

	/* ｽｷﾙに触れるか */
	public bool GetCanUseSkill ()
	{
		return canUseSkill;
	}

}
