/*
 * Adds a clone of the given obstacle prefab as a child, keeping its local transform; null is
 * ignored.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public void SetObstacleData(GameObject gObj)
    {
        if (gObj == null)
            return;
        GameObject LoadObject = Instantiate(gObj);
        LoadObject.transform.SetParent( transform , false);
    }
}
