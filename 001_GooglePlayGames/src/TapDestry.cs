using UnityEngine;

public class TapDestry : MonoBehaviour {

    // Update is called once per frame
    void Update () {

	    // Any click, or a touch read as a click, hides this object; it is deactivated, not
	    // destroyed, so it can be shown again.
	    if(Input.GetMouseButtonDown(0))
        {
            this.gameObject.SetActive(false);
        }
	}
}
