/*
 * Handles the collection menu's navigation buttons. Back goes to Title and returns true, while
 * Character, Gacha, Record and Option request their scenes and then still pass the button to the
 * base handler.
 */
using UnityEngine;

using EvvaRio;

public class Menu_Collection : Menu
{
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Back")
        {
            SceneManager.RequestScene("Title", true);
            return true;
        }
        //キャラクター選択画面に移動する
        else if (iButton.name == "Character")
        {
            SceneManager.RequestScene("CharacterSelect", true);
        }

        //ガチャ画面に移動する
        else if (iButton.name == "Gacha")
        {
            SceneManager.RequestScene("Gacha", true);
        }

        else if (iButton.name == "Record")
        {
            // Record opens only when IsAuthrized is true right after Authenticate, and only then
            // is the player marked as logged in.
            EL_Singleton<AchievementsManager>.GetInstance().Authenticate();
            if (EL_Singleton<AchievementsManager>.GetInstance().IsAuthrized())
            {
                SceneManager.RequestScene("Record", true);
                EvvaRio.Player.GetPlayer().SetWasLogin(true);
            }
        }

        //オプション画面に移動する
        else if (iButton.name == "Option")
        {
            SceneManager.RequestScene("Option", true);
        }
        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnBack()
    {
    }
}
