/*
 * Routes the character select menu's buttons to other scenes, resetting the player's page to 0 on
 * each move except to Record. Only Back returns true directly; every other branch still falls
 * through to the base handler.
 */
using UnityEngine;

using EvvaRio;

public class Menu_CharacterSelect : Menu
{
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Back")
        {
            SceneManager.RequestScene("Title", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
            return true;
        }
        //コレクション画面に移動する
        else if (iButton.name == "Collection")
        {
            SceneManager.RequestScene("Collection", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
        }

        //ガチャ画面に移動する
        else if (iButton.name == "Gacha")
        {
            SceneManager.RequestScene("Gacha", true);
            EvvaRio.Player.GetPlayer().SetPage(0);
        }

        else if (iButton.name == "Record")
        {
            // The scene changes only if IsAuthrized reports true right after the Authenticate
            // call; otherwise the press does nothing more here.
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
            EvvaRio.Player.GetPlayer().SetPage(0);
        }
        
        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Left empty, so this menu defines no back action.
    /// </summary>
    protected override void OnBack()
    {
    }
}
