/*
 * Handles the gacha menu's buttons. Back returns to Title, allows achievements again through
 * SetCanAchieve and returns true. Character, Collection, Record and Option request their scenes
 * and pass the button on to the base handler.
 */
using UnityEngine;

using EvvaRio;

public class Menu_Gacha : Menu
{
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Back")
        {
            SceneManager.RequestScene("Title", true);
            EvvaRio.Player.GetPlayer().SetCanAchieve(true);
            return true;
        }
        //キャラクター選択画面に移動する
        else if (iButton.name == "Character")
        {
            SceneManager.RequestScene("CharacterSelect", true);
        }
        //コレクション報酬選択画面に移動する
        else if (iButton.name == "Collection")
        {
            SceneManager.RequestScene("Collection", true);
        }
        else if (iButton.name == "Record")
        {
            // Record needs IsAuthrized to be true right after Authenticate, and only then opens
            // the scene and sets the login flag.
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
