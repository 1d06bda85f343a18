/*
 * Handles the record screen. Back returns to Title and stops there. Ranking and Achievement open
 * the achievements manager's leaderboard and achievement views, and Character, Collection, Gacha
 * and Option request their scenes. Every press other than Back is then also passed to the base
 * Menu handler.
 */
using UnityEngine;
using EvvaRio;

public class Menu_Record : Menu
{
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Back")
        {
            SceneManager.RequestScene("Title", true);

            return true;
        }
        if(iButton.name == "Ranking")
        {
            AchievementsManager.GetInstance().ShowLeaderBoard(null);
        }
        if (iButton.name == "Achievement")
        {
            AchievementsManager.GetInstance().ShowAchivement();
        }

        if (iButton.name == "Character")
        {
            SceneManager.RequestScene("CharacterSelect", true);
        }

        if (iButton.name == "Collection")
        {
            SceneManager.RequestScene("Collection", true);
        }

        if (iButton.name == "Gacha")
        {
            SceneManager.RequestScene("Gacha", true);
        }

        if (iButton.name == "Option")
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
