/*
 * Plays the reveal for a newly unlocked character. SetData shows it only for record IDs above the
 * last opened one and loads the record and its character item; otherwise it clears the
 * got-character flag and hides. Update waits delayTime, then fills the icon and texts, plays the
 * animations and saves the new last-opened ID once. After that, a tap closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

public class OpenCharacterEffect : MonoBehaviour {

    public Image characterIcon;
    public Text recordText;
    public Text characterName;

    public List<Animation> anima;
    public float delayTime;

    public string record = "プレイ回数";
    public string recordAfter = "回達成！！";

    // 表示フラグ
    private bool isView = false;
    // 始められるかのフラグ
    private bool canTap = false;

    // キャラデータ
    private Item character;
    // 記録データ
    private RecordItem ri;

    // カウントタイム
    private float countTime;

    // Update is called once per frame
    void Update () {
        if (isView)
        {
            // After the reveal, countTime restarts at 0, so taps are read only in the reveal frame
            // and after delayTime has passed again. Example: with delayTime 2, the reveal comes at
            // about 2 s and tapping closes from about 4 s.
            if (countTime <= delayTime) {
                countTime += Time.deltaTime;
            }
            if (countTime >= delayTime) {
                if (!canTap) {
                    countTime = 0f;
                    canTap = true;
                    if (characterIcon != null) {
                        characterIcon.sprite = Resources.Load<Sprite> (Common.characterIconPath + character.ModelName);
                    }
                    Player.GetPlayer ().SetIsGetCharacter (true);
                    Player.GetPlayer ().SetLastOpenCharacter (ri.ItemID);
                    GameData.GetInstance ().Save ();

                    if(recordText != null)
                    {
                        recordText.text = record + ri.Acquisition.ToString () + recordAfter;
                    }

                    if (characterName != null) {
                        characterName.text = character.Name + "ゲット！！";
                    }

                    foreach (Animation anim in anima) {
                        anim.Play ();
                    }
                }
                if (canTap && Input.GetMouseButtonDown (0)) {
                    this.gameObject.SetActive (false);
                }

            }

        }
    }

    public void SetData(int id)
    {
        // 最後にあけたオブジェクトIDより大きければ表示する
        if (id > Player.GetPlayer ().GetLastOpenCharacter ()) {
            isView = true;
            ri = RecordItem.GetRecordItemData (id.ToString ());
            character = Item.GetItem (ri.ItemID);
            Player.GetPlayer ().SetIsGetCharacter (true);


        } else {
            Player.GetPlayer ().SetIsGetCharacter (false);
            this.gameObject.SetActive (false);
        }
    }
}
