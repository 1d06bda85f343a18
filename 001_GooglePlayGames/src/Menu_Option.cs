/*
 * Drives the options screen. Each button press is matched by the button's GameObject name, and
 * most presses toggle one player setting: sound, tablet/phone hold mode or push notifications. The
 * handler then swaps that button's sprite to match and saves through the GameData singleton. Start
 * has to run first, because it caches the Mute, Sensitivity and Notification Images and the
 * CreditController that the handlers use without null checks. Back either closes the credit panel,
 * which is tracked by isCredit, or leaves for Title. Presses that don't return early, including
 * the scene-change buttons, also reach the base Menu handler.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class Menu_Option : Menu
{
    /// <summary>
    /// Mute button sprites for sound on and sound off, chosen in Start and again after each toggle.
    /// </summary>
    public Sprite soundOn;
    public Sprite soundOff;
    /// <summary>
    /// Sensitivity button sprites for phone and tablet hold mode, always set together with the
    /// matching modeText label.
    /// </summary>
    public Sprite mobail;
    public Sprite tablet;
    /// <summary>
    /// Notification button sprites; if the matching one is null, the button keeps whatever sprite
    /// it already shows.
    /// </summary>
    public Sprite canNotification;
    public Sprite canNotNotification;
    /// <summary>
    /// Labels written into modeText for tablet mode and phone mode respectively.
    /// </summary>
    public string modeTablet = "現在はタブレットモードです";
    public string modePhone = "現在はスマホモードです";
    /// <summary>
    /// CreditButton hides optionMenu and shows credit; Back reverses this. Either reference may be
    /// null and is then skipped.
    /// </summary>
    public GameObject optionMenu;
    public GameObject credit;
    public Text modeText;

    /// <summary>
    /// Found by scene object name in Start, so OnButtonPressed depends on Start having run.
    /// </summary>
    private Image muteButton;
    private Image sensitivityButton;
    private Image notificationButton;
    /// <summary>
    /// True while the credit panel is open; it decides whether Back closes credits or leaves for
    /// Title.
    /// </summary>
    private bool isCredit;
    private CreditController creditController;

    public override bool OnButtonPressed(ButtonController iButton)
    {
        // ミュートボタン
        if (iButton.name == "Mute")
        {            
            // Flips the sound flag, then maps it to a volume of 1 or 0 so the stored volume
            // follows the flag.
            bool preMute = Player.GetPlayer().GetIsSoundPlay();
            Player.GetPlayer().SetIsSoundPlay(!preMute);
            
            if (Player.GetPlayer().GetIsSoundPlay())
            {
                Player.GetPlayer().SetSoundVolume(1.0f);
                muteButton.sprite = soundOn;
            }
            else
            {
                Player.GetPlayer().SetSoundVolume(0.0f);
                muteButton.sprite = soundOff;
            }

            // Saves right after the toggle so the new sound setting persists.
            EL_Singleton<GameData>.GetInstance().Save();
            
            // Applies the change at once to the persistent BGM source: volume = player volume ×
            // BGM component volume, e.g. 1.0 × 0.6 = 0.6 when unmuting and 0 × 0.6 = 0 when
            // muting.
            var eternalObjects = GameObject.Find("EternalObjects");
            eternalObjects.GetComponentInChildren<AudioSource>().volume = Player.GetPlayer().GetSoundVolume() * eternalObjects.GetComponentInChildren<BGM>().volume;

            return true;
        }

        if (iButton.name == "Back")
        {
            // クレジット表示中の場合
            if (isCredit)
            {
                // Back is ignored while the credit controller reports a popped dialog; isCredit
                // then stays true and the credit panel stays open.
                if (!creditController.GetIsPopDialog())
                {
                    if (optionMenu != null)
                    {
                        optionMenu.SetActive(true);
                    }

                    if (credit != null)
                    {
                        credit.SetActive(false);
                    }

                    isCredit = false;
                }
            }
            else
            {
                // Outside credits, Back requests the Title scene and then saves.
                SceneManager.RequestScene("Title", true);
                EL_Singleton<GameData>.GetInstance().Save();
            }

            return true;
        }

        // 持ち方設定ボタン
        if (iButton.name == "Sensitivity")
        {
            // Reloads game data before flipping the hold-mode flag; the Save at the end writes the
            // new mode.
            EL_Singleton<GameData>.GetInstance().Load();

            // 切り替え
            bool preMode = Player.GetPlayer().GetIsTablet();
            Player.GetPlayer().SetIsTablet(!preMode);

            // スプライトを変更する
            if (Player.GetPlayer().GetIsTablet())
            {
                sensitivityButton.sprite = tablet;
                modeText.text = modeTablet;
            }
            else
            {
                sensitivityButton.sprite = mobail;
                modeText.text = modePhone;
            }

            EL_Singleton<GameData>.GetInstance().Save();

            return true;
        }

        // プッシュ通知ボタン
        if (iButton.name == "Notification")
        {
            // Same Load, flip, sprite, Save order as the hold-mode toggle, applied to the
            // push-notification flag.
            EL_Singleton<GameData>.GetInstance().Load();
            Player.GetPlayer().SetCanPushNotification(!Player.GetPlayer().GetCanPushNotification());
            Debug.Log("プッシュ通知　" + Player.GetPlayer().GetCanPushNotification());

            if (Player.GetPlayer().GetCanPushNotification())
            {
                if (canNotification != null)
                {
                    notificationButton.sprite = canNotification;
                }
            }
            else
            {
                if (canNotNotification != null)
                {
                    notificationButton.sprite = canNotNotification;
                }
            }

            // This branch has no return, so after saving, the press still goes on to
            // base.OnButtonPressed.
            EL_Singleton<EvvaRio.GameData>.GetInstance().Save();
        }

        // クレジットボタン
        if (iButton.name == "CreditButton")
        {
            if (optionMenu != null)
            {
                optionMenu.SetActive(false);
            }

            if (credit != null)
            {
                credit.SetActive(true);
            }

            // Marks credits as open so the next Back press closes them instead of leaving the
            // scene.
            isCredit = true;

            return true;
        }

        if (iButton.name == "Character")
        {
            SceneManager.RequestScene("CharacterSelect", true);
        }

        if (iButton.name == "Collection")
        {
            SceneManager.RequestScene("Collection", true);
        }

        // ガチャ
        if (iButton.name == "Gacha")
        {
            SceneManager.RequestScene("Gacha", true);
        }

        //記録
        if (iButton.name == "Record")
        {
            // IsAuthrized is checked right after Authenticate; the Record scene opens and the
            // login flag is set only if that check passes at this point.
            AchievementsManager.GetInstance().Authenticate();
            if(AchievementsManager.GetInstance().IsAuthrized())
            {
                SceneManager.RequestScene("Record", true);
                Player.GetPlayer().SetWasLogin(true);
            }
        }
        // Presses not handled by an early return (Notification, Character, Collection, Gacha,
        // Record and unknown names) are passed to the base Menu.
        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
        // The sprites set here mirror the player's current settings when the screen loads, using
        // the same choices as the toggle handlers.
        muteButton = GameObject.Find("Mute").GetComponent<Image>();
        if (Player.GetPlayer().GetIsSoundPlay())
        {
            muteButton.sprite = soundOn;
        }
        else
        {
            muteButton.sprite = soundOff;
        }

        sensitivityButton = GameObject.Find("Sensitivity").GetComponent<Image>();
        notificationButton = GameObject.Find("Notification").GetComponent<Image>();

        // スプライトを変更する
        if (Player.GetPlayer().GetIsTablet())
        {
            sensitivityButton.sprite = tablet;
            modeText.text = modeTablet;
        }
        else
        {
            sensitivityButton.sprite = mobail;
            modeText.text = modePhone;
        }

        if (Player.GetPlayer().GetCanPushNotification())
        {
            if (canNotification != null)
            {
                notificationButton.sprite = canNotification;
            }
        }
        else
        {
            if (canNotNotification != null)
            {
                notificationButton.sprite = canNotNotification;
            }
        }

        // GetComponent is called on credit before its null check, so credit has to be assigned.
        // The panel starts hidden with isCredit false.
        creditController = credit.GetComponent<CreditController>();
        if (credit != null)
        {
            credit.SetActive(false);
        }
        isCredit = false;
    }

    /// <summary>
    /// Left empty; back navigation is handled by the Back button branch in OnButtonPressed.
    /// </summary>
    protected override void OnBack()
    {
    }
}
