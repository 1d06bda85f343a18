/*
 * Confirms the viewed character as the player's character, saves, plays a selection animation, and
 * returns to Title once waitTime seconds have passed. After the first confirmation, isSelect locks
 * both Back and Decision.
 */
using UnityEngine;

using EvvaRio;

public class Menu_CharacterView : Menu
{
    public float waitTime = 1.5f;
    GameObject selectAnimation;
    float countTime;
    bool isSelect;
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Back" && !isSelect)
        {
            SceneManager.RequestScene("CharacterSelect",true);
            return true;
        }
        else if (iButton.name == "Decision" && !isSelect)
        {
            Player.GetPlayer().SetCharacterID(Player.GetPlayer().GetViewCharacterID());
            GameData.GetInstance().PlayerDataSave();
            selectAnimation.SetActive(true);
            selectAnimation.GetComponent<Animation>().Play();
            isSelect = true;
            EvvaRio.Player.GetPlayer().SetPage(0);
            return true;
        }
            return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
        // GameObject.Find only finds active objects, so Select_anim must be active when Start
        // runs; it is then hidden until Decision.
        selectAnimation = GameObject.Find("Select_anim");
        selectAnimation.SetActive(false);
    }

    void Update()
    {
        if (isSelect)
        {
            countTime += Time.deltaTime;
            // With the default 1.5, the return to Title is requested from the first frame that is
            // at least 1.5 seconds after Decision.
            if (countTime >= waitTime)
            {
                SceneManager.RequestScene("Title", true);
            }
        }
    }

    protected override void OnBack()
    {
    }
}
