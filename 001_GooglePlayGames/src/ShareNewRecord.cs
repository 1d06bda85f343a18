using UnityEngine;

/// <summary>
/// New-record badge on the share picture: its children show only for a new record.
/// </summary>
public class ShareNewRecord : MonoBehaviour {

    public void SetIsNewRecord (bool isNew) {
        foreach (Transform child in transform) {
            child.gameObject.SetActive (isNew);
        }
    }
}
