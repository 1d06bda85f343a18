using UnityEngine;

/// <summary>
/// A temporary effect that destroys itself limitTime seconds after Start. It can show a copy of a
/// given item model under child.
/// </summary>
public class ItemEffectController : MonoBehaviour {

	public Transform child;
	public float limitTime = 1f;

	// Use this for initialization
	void Start () {
		Destroy (gameObject, limitTime);
	}
	
	public void SetItemObject (GameObject item) {
		GameObject model = Instantiate (item);
		// false keeps the model's local values, and the next line then moves it onto child's
		// position.
		model.transform.SetParent(child, false);
		model.transform.position = child.position;
	}
}
