/*
 * At Start, finds the object named CameraController, replacing any Inspector value of cameraObj,
 * and moves it to cameraPos with Euler rotation cameraRot.
 */
using UnityEngine;

public class ViewCamera : MonoBehaviour
{
    // CameraObject
    public GameObject cameraObj;

    //カメラの位置と回転量
    public Vector3 cameraPos;
    public Vector3 cameraRot;

    // Use this for initialization
    void Start()
    {
        //カメラコントローラーを見つける
        cameraObj = GameObject.Find("CameraController");

        //カメラを調整
        cameraObj.transform.position = cameraPos;
        cameraObj.transform.eulerAngles = cameraRot;
    }
}
