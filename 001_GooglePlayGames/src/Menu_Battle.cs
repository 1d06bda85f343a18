/*
 * Battle menu whose Start button loads the scene named on the button and whose gauge fills a
 * little every frame.
 */
using UnityEngine;
using UnityEngine.UI;

using EvvaRio;

public class Menu_Battle : Menu
{
    public Image mGauge;

    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Start")
        {
            SceneManager.RequestScene(iButton.TargetName);
            return true;
        }
        return base.OnButtonPressed(iButton);
    }

    protected override void Awake()
    {
        base.Awake();
        mGauge.fillAmount = 0.0f;
    }

    void Update()
    {
        // The gauge grows 0.001 per frame, so at 60 frames per second it reaches the clamped
        // maximum of 1 in about 17 seconds.
        mGauge.fillAmount += 0.001f;
    }

    protected override void OnBack()
    {

    }
}
