/*
 * Drives one icon in the acquired-item strip, filled by AcquisitionList through SetIsNew,
 * SetItemData, SetIcon, SetName, SetDialog and SetParent. The NEW labels, icon image and count
 * text are found as children by name. When the parent's pop flag is clear, Push switches the icon
 * into its dialog look, hands this object and its Item to the shared dialog, then restores the
 * strip look.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Item icon controller.
/// </summary>
public class ItemIconController : MonoBehaviour {
	// アイテムの名前
	public Text itemName;
	public GameObject itemNew;
	public GameObject characterNew;
    /// <summary>
    /// Shown in the strip and hidden only while Push hands the icon to the dialog; table is handled
    /// the same way.
    /// </summary>
    public GameObject glow;
    public GameObject table;
    public Vector3 nameplatePos = new Vector3(0f, -75f, 0f);
    public Image rarityImage;
    public List<Sprite> raritySprite;


    // ダイアログ参考
    private GameObject dialog;
    // 親クラス参考
    private AcquisitionList parentClass;

    // アイテムのデータ
    private Item itemData;

    // 新規テキストの取得フラグ
    private bool isNew;
    private bool isCharacter;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Sets the is new.
    /// 新規フラグを変更（真偽値で表示非表示を変更）
    /// </summary>
    /// <param name="isNew">If set to <c>true</c> is new.</param>
    public void SetIsNew(bool isNew, bool isCharacter = false)
    {
        // Stored so Push can restore the same NEW label after it hides both.
        this.isNew = isNew;
        this.isCharacter = isCharacter;

        // At most one NEW label is active: the character one for characters, the item one
        // otherwise, and none when the item is not new.
        if(isNew)
        {
            // キャラであるか判定
            if(isCharacter)
            {
                    this.gameObject.transform.FindChild("NewTextChara").gameObject.SetActive(true);
                    this.gameObject.transform.FindChild("NewText").gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.transform.FindChild("NewTextChara").gameObject.SetActive(false);
                this.gameObject.transform.FindChild("NewText").gameObject.SetActive(true);
            }
        }
        else
        {
            this.gameObject.transform.FindChild("NewTextChara").gameObject.SetActive(false);
            this.gameObject.transform.FindChild("NewText").gameObject.SetActive(false);
        }
    }

    public void SetIcon(string name)
    {
        Image image = this.gameObject.transform.FindChild ("Icon").GetComponent<Image> ();
        image.sprite = Resources.Load<Sprite> (name);
    }

    // アイテムの名前を設定
    public void SetName(string name)
    {
        itemName.text = name;
        // The nameplate starts hidden in the strip; Push shows it only while handing the icon to
        // the dialog.
        itemName.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void SetParent(AcquisitionList parent)
    {
        parentClass = parent;
    }

    public void SetItemNumber(int number)
    {
        Text text = this.gameObject.transform.FindChild ("NumberText").gameObject.GetComponent<Text> ();

        // Example: number 3 shows "× 3".
        text.text = "× " + number.ToString ();
    }

    public void SetItemData(Item item)
    {
        itemData = item;
        if(rarityImage != null)
        {
            // Rarity is 1-based, so rarity 3 uses raritySprite[2]; the sprite is set only when the
            // list holds at least that many entries.
            if(raritySprite.Count >= itemData.Rarity)
            {
            rarityImage.sprite = raritySprite[itemData.Rarity - 1];
            }

            // Later siblings draw over earlier ones in Unity UI, so the character NEW label covers
            // the rarity badge and the item NEW label covers both.
            rarityImage.gameObject.transform.SetSiblingIndex(9);
            this.gameObject.transform.FindChild("NewTextChara").gameObject.transform.SetSiblingIndex(10);
            this.gameObject.transform.FindChild("NewText").gameObject.transform.SetSiblingIndex(11);

            // The badge is hidden in the strip and shown only while Push hands the icon to the
            // dialog.
            rarityImage.gameObject.SetActive(false);

        }
    }

    // DialogのGameObjectを参考用に取得
    public void SetDialog(GameObject obj)
    {
        dialog = obj;
    }

    // 押された場合
    public void Push()
    {
        // Push sets the parent's flag itself, so further presses are ignored until that flag is
        // cleared.
        if (!parentClass.GetIsPopDialog ()) {
            parentClass.SetIsPopDialog (true);
            dialog.SetActive (true);
            
            // Before SetResultData receives this object, the icon is put in its dialog look:
            // nameplate and rarity shown, NEW labels, glow and table hidden.
            itemName.gameObject.transform.parent.gameObject.SetActive(true);
            this.gameObject.transform.FindChild("NewTextChara").gameObject.SetActive(false);
            this.gameObject.transform.FindChild("NewText").gameObject.SetActive(false);

            glow.SetActive(false);
            table.SetActive(false);
            if(rarityImage != null)
            {
                rarityImage.gameObject.SetActive(true);
            }


            // ダイアログにデータを渡す
            Dialog dialogClass = dialog.GetComponent<Dialog> ();
            dialogClass.SetResultData(this.gameObject, itemData);
            // Restores the strip look that SetName, SetItemData and SetIsNew set up.
            itemName.gameObject.transform.parent.gameObject.SetActive(false);

            glow.SetActive(true);
            table.SetActive(true);
            if(rarityImage != null)
            {
                rarityImage.gameObject.SetActive(false);
            }

            if(isNew)
            {
                // キャラであるか判定
                if(isCharacter)
                {
                        this.gameObject.transform.FindChild("NewTextChara").gameObject.SetActive(true);
                        this.gameObject.transform.FindChild("NewText").gameObject.SetActive(false);
                }
                else
                {
                    this.gameObject.transform.FindChild("NewTextChara").gameObject.SetActive(false);
                    this.gameObject.transform.FindChild("NewText").gameObject.SetActive(true);
                }
            }
        }
    }
}
