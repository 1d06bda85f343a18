/*
 * Shows an integer in a UI Text, starting at 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItemNumberController : MonoBehaviour {

	public Text text;

	// Use this for initialization
	void Start () {
		SetNumber (0);
	}

	public void SetNumber(int num){
		text.text = num.ToString ();
	}

}
