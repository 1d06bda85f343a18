/*
 * One credit icon whose content object is shown or hidden. On every toggle it reports its number
 * to the CreditController under "Credit" and marks the dialog as popped.
 */
using UnityEngine;

public class CreditIconButton : MonoBehaviour {
	
	public GameObject content;

	private CreditController credit = new CreditController ();

	public int number{ get; set;}

	// Use this for initialization
	void Start () {
		content.SetActive (false);
		credit = GameObject.Find ("Credit").GetComponentInChildren<CreditController> ();
	}
	
	public void ContentSetActive (bool isActive) {
		if (content != null) {
			content.SetActive (isActive);
		}

		// The controller is looked up again here in case this is called before Start has run.
		if (credit == null) {
			credit = GameObject.Find ("Credit").GetComponentInChildren<CreditController> ();
		}

		if (credit != null) {
			credit.SetIndex(number);
			credit.SetIsPopDialog (true);
		}
	}

}
