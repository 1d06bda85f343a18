/*
 * Drives the skill button on the character view. Start looks up the skill of the player's viewed
 * character and whether that character's skill is already unlocked, then shows either the real
 * name, icon and description or the placeholder texts. Pressing the button toggles the
 * SkillWindow. Settlement spends OpenCoin to unlock the skill, saves and spawns the effect
 * objects, and PushKeyIcon opens the ConfirmationWindow when the unlock is affordable. A refused
 * attempt shows alertWindow, which Update hides again after showAlertTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Serializable, so id, name and sprite rows can be edited in the Inspector; the constructor
/// defaults give an empty entry.
/// </summary>
[System.Serializable]
public class SkillIconSprites
{
    public int id;
    public string name;
    public Sprite sprite;

    public SkillIconSprites(int id = 0, string name = "", Sprite sprite = null)
    {
        this.id = id;
        this.name = name;
        this.sprite = sprite;
    }
}

public class SkillButton : MonoBehaviour
{
    //ボタンオブジェクト
    public GameObject skillWindow;
    public GameObject settlementButton;
    public GameObject keyIcon;
    public GameObject alertWindow;

    //UI
    public CoinNumberController coin;
    public Text windowSkillName;
    public Text priceText;

    public Image skillIcon;
    public Image littleSkillIcon;

    public Sprite notOpenSkillIcon;

    //スキル取得エフェクト
    public List<GameObject> effectObjects;

    //コイン数の文字色
    public Color canOpenCoinColor;
    public Color canNotOpenCoinColor;

    //アイコン画像パス
    public string iconPath;

    public ConfirmationWindow confirmationWindow;

    /// <summary>
    /// True when the viewed character's ID is in the player's skill-open list; it chooses between
    /// the real and placeholder texts and icons.
    /// </summary>
    bool isOpen;
    bool isShowSkillWindow;
    bool isShowAlert;

    Skill skill;
    Text skillName;
    SkillWindow skillWindowController;
    float countTime;
    Sprite iconSprite;

    public string backFont = "もどる";
    public string notOpenSkillName = "？？？";
    public string notOpenSkillDesc = "開放してからのお楽しみだよ！";
    public string unitText = " こいん";

    public float showAlertTime = 1.5f;

    //獲得時に出るエフェクト
    List<GameObject> openEffects = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        if (iconPath == null)
        {
            Debug.LogError("アイコンパスが指定されていません");
        }

        isShowSkillWindow = false;
        isShowAlert = false;
        countTime = 0.0f;

        // The skill comes from the viewed character's item through its SkillID.
        skill = Skill.GetSkill(Item.GetItem(EvvaRio.Player.GetPlayer().GetViewCharacterID()).SkillID);
        isOpen = EvvaRio.Player.GetPlayer().GetSkillOpenCharacter().Contains(EvvaRio.Player.GetPlayer().GetViewCharacterID());

        //アイコン読み込み
        ItemSkillIcon skillIconTable = ItemSkillIcon.GetItemSkillIcon(skill.IconNum);
        // The sprite path is iconPath followed by the Icon value of the icon-table row for
        // skill.IconNum.
        iconSprite = Resources.Load<Sprite>(iconPath + skillIconTable.Icon);

        skillWindowController = skillWindow.GetComponentInChildren<SkillWindow>();

        //ボタンに表示する文字情報入手
        skillName = gameObject.GetComponentInChildren<Text>();
        // skillName is the first Text found on this object or its children. It shows the skill
        // name or the placeholder, and switches to backFont while the window is open.
        skillName.text = isOpen ? skill.Name : notOpenSkillName;
        // The price is colored by whether the player can currently afford it.
        if (priceText != null) priceText.color = EvvaRio.Player.GetPlayer().GetCoin() >= skill.OpenCoin ? canOpenCoinColor : canNotOpenCoinColor;

        //表示に関わる情報を初期化
        if (windowSkillName != null)
        {
            windowSkillName.text = isOpen ? skill.Name : notOpenSkillName;
        }

        if (priceText != null)
        {
            // An unlocked skill shows no price; otherwise OpenCoin 300, for example, reads "300
            // こいん" with the default unitText.
            priceText.text = isOpen ? string.Empty : skill.OpenCoin.ToString() + unitText;
        }

        // Icons are swapped only when IconNum is 1 or more; otherwise the images keep their
        // Inspector sprites.
        if (skill.IconNum - 1 >= 0)
        {
            if (skillIcon != null)
            {
                skillIcon.sprite = isOpen ? iconSprite : notOpenSkillIcon;
            }

            if (littleSkillIcon != null)
            {
                littleSkillIcon.sprite = isOpen ? iconSprite : notOpenSkillIcon;
            }
        }

        //非表示に設定
        if (alertWindow != null) { alertWindow.SetActive(false); }
        if (settlementButton != null) { settlementButton.SetActive(false); }
        if (skillWindow != null) { skillWindow.SetActive(false); }
        if (keyIcon != null) { keyIcon.SetActive(!isOpen); }
        if (confirmationWindow != null) { confirmationWindow.gameObject.SetActive(false); }
    }

    // Update is called once per frame
    void Update()
    {
        // Refills the description whenever the open window's text is empty, which GetDescText
        // reports as null.
        if (isShowSkillWindow && skillWindowController.GetDescText() == null)
        {
            skillWindowController.SetDescText(isOpen ? skill.Description : notOpenSkillDesc);
        }

        if (isShowAlert)
        {
            countTime += Time.deltaTime;

            // With the default showAlertTime of 1.5, the alert closes on the first frame at least
            // 1.5 seconds after it was shown.
            if (countTime >= showAlertTime)
            {
                countTime = 0.0f;
                isShowAlert = false;

                if (alertWindow != null) { alertWindow.SetActive(false); }
            }
        }
    }


    //---------- Public Function ----------//


    /// <summary>
    /// スキルボタンを押した際の処理
    /// </summary>
    public void SkillButonPush()
    {
        // Closing restores the name label, hides the confirmation window and destroys the spawned
        // unlock effects.
        if (isShowSkillWindow)
        {
            isShowSkillWindow = false;
            skillWindow.SetActive(isShowSkillWindow);
            skillName.text = isOpen ? skill.Name : notOpenSkillName;
            confirmationWindow.ViewWindow(skill.OpenCoin, false);

            foreach (var effect in openEffects)
            {
                Destroy(effect);
            }
        }
        else
        {
            // Opening shows the settlement button only for a locked skill and turns the name label
            // into the back text.
            if (settlementButton != null) { settlementButton.SetActive(!isOpen); }
            isShowSkillWindow = true;
            skillWindow.SetActive(isShowSkillWindow);
            skillWindowController.SetDescText(isOpen ? skill.Description : notOpenSkillDesc);
            skillName.text = backFont;
        }
    }

    /// <summary>
    /// 決済ボタンを押した際の処理
    /// </summary>
    public void Settlement()
    {
        //開放されていなくて、コインが足りているなら
        if (!isOpen && EvvaRio.Player.GetPlayer().GetCoin() >= skill.OpenCoin)
        {
            // The affordable branch closes the confirmation window first. The coin total then
            // becomes current coins minus OpenCoin, for example 500 - 300 = 200.
            confirmationWindow.ViewWindow(skill.OpenCoin, false);

            //コイン減算
            EvvaRio.Player.GetPlayer().SetCoin(EvvaRio.Player.GetPlayer().GetCoin() - skill.OpenCoin);

            //獲得キャラリストに追加
            List<int> skillOpenCharacter = EvvaRio.Player.GetPlayer().GetSkillOpenCharacter();
            // The viewed character's ID is appended to the skill-open list, which is stored back
            // and saved together with the new coin total.
            skillOpenCharacter.Add(EvvaRio.Player.GetPlayer().GetViewCharacterID());
            EvvaRio.Player.GetPlayer().SetSkillOpenCharacter(skillOpenCharacter);
            EL_Singleton<EvvaRio.GameData>.GetInstance().Save();

            //フェードコインオブジェクト更新
            if (coin != null) { coin.SetCoins(EvvaRio.Player.GetPlayer().GetCoin()); }

            // Set before the display updates below, so each conditional picks the unlocked texts
            // and icons.
            isOpen = true;

            //表示更新
            if (priceText != null)
            {
                priceText.text = isOpen ? string.Empty : priceText.text;
            }

            if (keyIcon != null)
            {
                keyIcon.SetActive(!isOpen);
            }

            if (skillWindowController != null)
            {
                skillWindowController.SetDescText(isOpen ? skill.Description : notOpenSkillDesc);
            }
            if (windowSkillName != null)
            {
                windowSkillName.text = isOpen ? skill.Name : notOpenSkillName;
            }
            if (skill.IconNum - 1 >= 0)
            {
                if (skillIcon != null)
                {
                    skillIcon.sprite = isOpen ? iconSprite : notOpenSkillIcon;
                }

                if (littleSkillIcon != null)
                {
                    littleSkillIcon.sprite = isOpen ? iconSprite : notOpenSkillIcon;
                }
            }

            // Each effect prefab is copied under skillWindow at its position and tracked, so
            // closing the window destroys it.
            foreach (var item in effectObjects)
            {
                GameObject instance = Instantiate(item);
                instance.transform.SetParent(skillWindow.transform);
                instance.transform.position = skillWindow.transform.position;

                openEffects.Add(instance);
            }
        }
        else
        {
            // Either the skill is already open or the coins are short; both cases show the alert
            // for showAlertTime seconds.
            isShowAlert = true;
            if (alertWindow != null) { alertWindow.SetActive(true); }
        }

        // Runs on both branches, hiding the settlement button once the skill is open.
        if (settlementButton != null) { settlementButton.SetActive(!isOpen); }
    }

    /// <summary>
    /// 鍵アイコンをタップした時の処理
    /// </summary>
    public void PushKeyIcon()
    {
        // Uses the same affordability test as Settlement. The window only shows the cost; the
        // purchase happens in Settlement.
        if (!isOpen && EvvaRio.Player.GetPlayer().GetCoin() >= skill.OpenCoin)
        {
            //アンロック画面のウィンドウ表示
            confirmationWindow.ViewWindow(skill.OpenCoin, true);
        }
        else
        {
            isShowAlert = true;
            if (alertWindow != null) { alertWindow.SetActive(true); }
        }
    }

    /// <summary>
    /// アンロック画面から決済しない場合の処理
    /// </summary>
    public void NotSettlement()
    {
        confirmationWindow.ViewWindow(skill.OpenCoin, false);
    }

    /// <summary>
    /// スキル説明ウィンドウの表示フラグを返す
    /// </summary>
    /// <returns>スキル説明ウィンドウの表示フラグ</returns>
    public bool GetIsShowSkillWindow()
    {
        return isShowSkillWindow;
    }
}
