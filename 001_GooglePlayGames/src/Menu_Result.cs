/*
 * Result screen menu: Start loads the scene named by the button's TargetName and stops there, and
 * any other press goes to the base Menu.
 */
using UnityEngine;
using EvvaRio;

public class Menu_Result : Menu
{
    public override bool OnButtonPressed(ButtonController iButton)
    {

        if (iButton.name == "Start")
        {
            SceneManager.RequestScene(iButton.TargetName);
            return true;
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void OnBack()
    {
        // 何もしない
    }
}
