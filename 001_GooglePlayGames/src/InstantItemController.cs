using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pickup that gives the player one randomly chosen short-lived effect and then destroys itself.
/// </summary>
public class InstantItemController : MonoBehaviour {

	private InstantItem data = new InstantItem();			//効果のデータ
	private static System.Random sharedRandom = new System.Random();	//同じフレームに置かれても別々に選ぶ

	// Use this for initialization
	void Start () {
		List<InstantItem> items = InstantItem.GetInstantItemList();	//一時効果のリスト

		//シャッフル
		System.Random rng = sharedRandom;
		int n = items.Count;
		int seasonNumber = SeasonController.GetSeasonController ().GetSeasonNumber ();
		// Fisher-Yates shuffle; afterwards n is 1, or stays 0 for an empty list, in which case the
		// indexing below fails.
		while (n > 1) {
		n--;
		int k = rng.Next(n + 1);
		InstantItem value = items[k];
		items[k] = items[n];
		items[n] = value;
		}

		// Picks any index of the shuffled list.
		data = items [rng.Next (items.Count)];	//効果を何かしらランダムで選ぶ
	}

	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.tag == "Player") {	//プレイヤーなら
			Debug.Log ("アイテム効果 " + data.Description);
			collider.gameObject.GetComponent<GameCharacter> ().SetItemStatus (data); //プレイヤーにその効果授与
			Destroy (this.gameObject);	//死す
		}
	}
}
