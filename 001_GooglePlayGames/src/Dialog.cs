using UnityEngine;

/// <summary>
/// Item dialog of the result list: shows a copy of the pushed icon and remembers its item.
/// Closing it lets the list open the next icon.
/// </summary>
public class Dialog : MonoBehaviour {

    private Item itemData;
    private GameObject icon;
    private AcquisitionList list;

    //アイコンを受け取って表示する
    public void SetResultData (GameObject iconObject, Item item) {
        itemData = item;
        list = iconObject.transform.GetComponentInParent<AcquisitionList> ();
        icon = Instantiate (iconObject);
        icon.transform.SetParent (transform, false);
        icon.transform.localPosition = Vector3.zero;
    }

    public Item GetItemData () {
        return itemData;
    }

    //ダイアログを閉じる
    public void DeleteRisulteDialog () {
        Destroy (icon);
        gameObject.SetActive (false);
        list.SetIsPopDialog (false);
    }
}
