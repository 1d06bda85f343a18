/*
 * A pick-up spot that draws one random item. Start builds a weighted draw table, where each item
 * appears Incidence times, with skill-based boosts in standard mode, and then shuffles it.
 * SetLength arms one draw on the next Update. The draw filters the table in standard mode, picks
 * an entry, spawns its model and keeps only the matching effect. thisObject is set only by that
 * draw. OnTriggerEnter gives thisObject to GameContoroller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemObjectController : MonoBehaviour
{

	public bool isRotation;
	public string filePath = "Prefab/item/";	//	ファイルパス
	public Vector3 itemPosition = new Vector3 (0, 0.4f, 0);	//	生成場所の調整

	public int playerID = 1;
	public int keyID = 2101;
	public GameObject keyEffect;
	
	public GameObject effect;

	private List<Item> itemList;	//	抽選に用いるアイテムのリスト
	private Item thisObject;		//	生成したアイテム
	private int length;
	private bool canSetData;
	private static System.Random sharedRandom = new System.Random ();	//	同じフレームに置かれても別々に抽選する
	
	void Start ()
	{
		itemList = new List<Item> ();	//	抽選表を作成
		List<Item> items = Item.GetItemList ();	//	抽選元となるアイテムを取得
		GameCharacter player = GameObject.Find ("Player").GetComponent<GameCharacter> ();
		
		// The rate is 1 outside standard mode and when the skill's rate is 0, which turns off the
		// boost below.
		float IncidenceUpRate = (EvvaRio.Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd && player.GetSkill ().IncidenceUpRate != 0) ? player.GetSkill ().IncidenceUpRate : 1;
		for (int i = 0; i < items.Count; i++) {	//	抽選表の作成
			if (items [i].Incidence != 0) {	//	 出現比率が0ではなかったら(0だったら登場しない)
				int incidence = items [i].Incidence;
				/* ｱｲﾃﾑが出やすくなるスキルを持っていた場合 */
				if (IncidenceUpRate != 1) {
					// Each character is parsed as a one-digit rarity. With "23" and rate 1.5, a
					// rarity-2 item of Incidence 7 becomes 10, because the cast truncates 10.5.
					string incidenceRarity = player.GetSkill ().IncidenceUpRarity;
					for (int c = 0; c < incidenceRarity.Length; c++) {
						char rarity = incidenceRarity [c];
						if (items [i].Rarity == int.Parse (rarity.ToString ())) {
							incidence = (int)(incidence * (IncidenceUpRate != 0? IncidenceUpRate : 1f)); 
							break;
						}
					}
				}

				// An item with weight 3 is added three times. Weights of 0 or less add nothing.
				for (int ii = 0; ii < incidence; ii++) {	//	出現率をもとに抽選表を作る
					itemList.Add (items [i]);
				}
			}
		}

		// Fisher–Yates shuffle: each position, from the end down, swaps with a random index from 0
		// to that position.
		System.Random random = sharedRandom;	//	抽選表をシャッフル
		int n = itemList.Count;
		while (n > 1) {
			n--;
			int k = random.Next (n + 1);
			Item item = itemList [k];
			itemList [k] = itemList [n];
			itemList [n] = item;
		}
	}
	
	void Update ()
	{
		if (canSetData) {
			canSetData = false;
			if (EvvaRio.Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
				// Removals change the table in place, so they persist for any later draw on this
				// spot.
				itemList = ItemSelection (itemList, length);
			}
			
			System.Random random = sharedRandom;	//	抽選方法を先に設定
			// The second draw replaces the first, so the pick is one uniform index into the table.
			int index = random.Next (itemList.Count);	//	ランダムに一つのアイテムを拾う
			index = random.Next (itemList.Count);	//	ランダムに一つのアイテムを拾う

			// A "Null" model entry means an empty spot, and the spot destroys itself.
			if (itemList [index].ModelName != "Null") {	//	アイテムが設定されているなら
				GameObject model = (GameObject)Instantiate (Resources.Load (filePath + itemList [index].ModelName));	//	アイテムを表示できるようにする
				model.transform.SetParent (transform, false);	//	親の値を引き継ぐ
				// The offset is added in world space after parenting. The default raises the model
				// by 0.4.
				model.transform.position = model.transform.position + itemPosition;	//	アイテムの値を設定
				thisObject = itemList [index];	//	アイテムを割り当てる
				/* エフェクトの削除判定 */
				if (itemList [index].ID == keyID) {	//	もし生成されたオブジェクトが鍵だったら
					if (effect != null) {
						Destroy (effect);	//	エフェクトを削除
					}
				} else {	//	そうじゃなかったら
					if (keyEffect != null) {
						Destroy (keyEffect);	//	キーのエフェクトを削除
					}
				}
			} else {
				Destroy (gameObject);	//	何もなかったら(設定されていなかったら)消滅
			}
		}
	}

	/* 衝突時の処理 */
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {	//	プレイヤーだったら
			GameContoroller game = GameObject.Find ("GameController").GetComponent<GameContoroller> ();
			game.AddItem (thisObject.ID, true);	//	アイテムの取得
			/* 生成されたｱｲﾃﾑが、プレイヤー関係だった場合 */
			if (thisObject.CategoryID == playerID) {
				game.AddCharacter (thisObject.ID);	//	ｱｲﾃﾑのIDをキャラクターIDとして取得
			}
			Destroy (gameObject);			//	自身を削除
		}
	}

	/* アイテムモデルの取得 */
	public GameObject GetItemModel ()
	{
		// Instantiate names a copy with "(Clone)" after the prefab name, which is how the spawned
		// model is found here.
		return gameObject.transform.FindChild (thisObject.ModelName + "(Clone)").gameObject;		//	ｱｲﾃﾑの値を渡す
	}

	/* スコアの値を設定(持続効果を持ったアイテムを出現させない) */
	public void SetLength (int len) {
		length = len;
		canSetData = true;
	}

	/// <summary>
	/// Drops table entries the player may not get. With length 100, an item with Conditions 150
	/// goes; so does any item whose rarity appears in DeleteRarity. Every copy of an item is
	/// visited and collected, so all copies are removed.
	/// </summary>
	private List<Item> ItemSelection (List<Item> itemList, int length)
	{
		GameCharacter gameChar = GameObject.Find ("Player").GetComponent<GameCharacter> ();
		List<Item> delete = new List<Item> ();
		foreach (Item item in itemList) {
			char c;
			string DeleteItemRarity = gameChar.GetSkill ().DeleteRarity;
			// An item is dropped if its Conditions exceed length or its rarity is listed.
			if (length < item.Conditions) {
				delete.Add (item);
				continue;
			}
			for (int i = 0; i < DeleteItemRarity.Length; i++) {
				c = DeleteItemRarity [i];
				if (int.Parse (c.ToString ()) == item.Rarity) {
					delete.Add (item);
					break;
				}
			}
		}
		
		// Removal happens after the loop, because a list cannot be changed while foreach walks it.
		foreach (Item item in delete) {
			itemList.Remove (item);
		}
		return itemList;
	}
	
}
