/*
 * Runs a screenshot-and-share screen. ScreenShotButton hides notPhotoObjects, asks the ScreenShot
 * component to shoot and locks further shots. Update then waits waitTime seconds before restoring
 * those objects, filling and showing the preview view, and showing the share guide. YesButton
 * shares a score message with the saved screenshot file, and NoButton closes the preview and
 * unlocks shooting. The CameraController is disabled in Start and re-enabled only when Back leaves
 * for Title.
 */
using System.Collections.Generic;
using UnityEngine;
using EvvaRio;

public class Menu_Shaer : Menu
{
    public List<GameObject> notPhotoObjects;
    public GameObject view;
    public GameObject shareGuide;
    public GameObject newRecord;

    private GameObject cameraController;
    /// <summary>
    /// Seconds counted since a shot was requested; -1 marks that the preview has been shown and
    /// stops counting until NoButton resets it to 0.
    /// </summary>
    private float countTime;
    /// <summary>
    /// With 0.3, for example, frames add deltaTime until countTime reaches 0.3, and the preview
    /// then appears once.
    /// </summary>
    public float waitTime = 0.3f;
    private bool canScreenShot = true;

    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Back")
        {
            SceneManager.RequestScene("Title", true);
            // Re-enables the camera controller that Start disabled, before the Title scene loads.
            cameraController.SetActive(true);
            return true;
        }

        // canScreenShot blocks a second shot until NoButton is pressed.
        if(iButton.name == "ScreenShotButton" && canScreenShot)
        {
            foreach(var target in notPhotoObjects)
            {
                target.SetActive(false);
            }

            GameObject.Find("ScreenShot").GetComponent<ScreenShot>().Shooting();
            canScreenShot = false;
        }

        if(iButton.name == "YesButton")
        {
            // Message = fixed phrase + score + "m" + hashtag. The image path is persistentDataPath
            // plus Common.screenshotName, and the link is left empty.
            string message = GameString.GetString("Tweet_Fixed_Phrase") + Player.GetPlayer().GetScore() + "m" + GameString.GetString("Tweet_Hashtag");
            string url = string.Empty;
            string texture_url = Application.persistentDataPath + "/" + Common.screenshotName;
            Debug.Log("texture_url : " + texture_url);
            SocialConnector.Share(message, url, texture_url);
        }

        if(iButton.name == "NoButton")
        {
            canScreenShot = true;
            countTime = 0.0f;
            view.SetActive(false);
            shareGuide.SetActive(false);
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void Start()
    {
        base.Start();
        SoundManager.GetInstance().Play(BGM_TRACK.TITLE);

        cameraController = GameObject.Find("CameraController");
        // The reference is kept because GameObject.Find does not return inactive objects, and Back
        // needs it to reactivate the controller.
        cameraController.SetActive(false);
        view.SetActive(false);
        shareGuide.SetActive(false);

        // The new-record badge is shown only when the player's last score was flagged as a new
        // record.
        newRecord.SetActive(Player.GetPlayer().GetIsNewRecord());
    }

    protected void Update()
    {
        // Counting runs only after a shot is taken and stops once countTime has been set to -1.
        if(!canScreenShot && countTime >= 0.0f)
        {
            countTime += Time.deltaTime;
        }

        // With a positive waitTime this is false while countTime is -1, so the block fires once
        // per shot.
        if(countTime >= waitTime)
        {
            foreach (var target in notPhotoObjects)
            {
                target.SetActive(true);
            }
            view.SetActive(true);

            view.GetComponent<ViewScreenshot>().SetScrrenshot();

            countTime = -1.0f;
            shareGuide.SetActive(true);
        }
    }

    protected override void OnBack()
    {
    }
}
