using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pickup that gives the player one randomly chosen short-lived effect and then destroys itself.
/// </summary>
public class InstantItemController : MonoBehaviour {

	private InstantItem data = new InstantItem();			//効果のデータ

	// Use this for initialization
	void Start () {
		List<InstantItem> items = InstantItem.GetInstantItemList();	//一時効果のリスト

		//シャッフル
		System.Random rng = new System.Random();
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

		// With n at 1 this picks index 0 or 1 from the shuffled list.
		data = items [rng.Next (n + 1)];	//効果を何かしらランダムで選ぶ
	}

	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.tag == "Player") {	//プレイヤーなら
			Debug.Log ("アイテム効果 " + data.Description);
			collider.gameObject.GetComponent<GameCharacter> ().SetItemStatus (data); //プレイヤーにその効果授与
			Destroy (this.gameObject);	//死す
		}
	}
}
