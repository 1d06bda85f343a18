/*
 * At startup, sets this camera's viewport height to the screen's width divided by its height.
 */
using UnityEngine;

public class ScreenShotCamera : MonoBehaviour {

    // Use this for initialization
    void Start () {
        var scsSize = new Vector2(Screen.width , Screen.height);
        var camera = GetComponent<Camera>();
        camera.rect = new Rect(0f, 0, 1, scsSize.x/scsSize.y);
    }
}
