/*
 * Takes screenshots, either one at once under screenshotName or a timed series armed by
 * Shooting(interval, count). Update takes the series one every interval seconds, prefixing each
 * name with the remaining count, so a count of 3 gives names starting with 3, 2 and 1.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

    private float intervalTime;
    private bool canShot = false;
    private float countTime = 0f;
    private int shootingCount = 1;

    public void Shooting()
    {
        Application.CaptureScreenshot (Common.screenshotName);
    }

    public void Shooting(float interval, int shotCount = 1)
    {
        intervalTime = interval;
        shootingCount = shotCount;
        canShot = true;
    }

	// Update is called once per frame
	void Update () {
        if(canShot && shootingCount > 0)
        {
            countTime += Time.deltaTime;
            if(countTime >= intervalTime)
            {
                countTime = 0f;
                Application.CaptureScreenshot (shootingCount.ToString() + Common.screenshotName);
                shootingCount--;
            }
        }
	}
}
