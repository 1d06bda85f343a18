/*
 * Builds obstacles one per frame. Each step clones the shared container prefab and places it, then
 * fills it through ObstacleController with the prefab loaded from Common.obstaclePath plus the
 * obstacle's name. Loaded prefabs are cached per path for the life of this loader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//障害物の生成
public class ObstacleLoader : MonoBehaviour
{
    public static ObstacleLoader myself;
    /// <summary>
    /// Parallel cache: path[i] is the resource path whose loaded prefab is obstacle[i].
    /// </summary>
    private List<string> path = new List<string>();
    private List<GameObject> obstacle = new List<GameObject>();
    // Use this for initialization
    void Awake()
    {
        myself = this;
    }

    public static void InstanceAsync(List<Obstacle> obstacle, List<Vector3> pos, GameObject obj, Transform parent)
    {
        myself.StartCoroutine(myself.CreateObject(obstacle, pos, obj, parent));
    }


    //時間かかるかもしれないから非同期で
    public IEnumerator CreateObject(List<Obstacle> obstacle, List<Vector3> pos, GameObject obj, Transform parent)
    {
        for (int i = 0; i < obstacle.Count; i++)
        {
            GameObject mOBj = Instantiate(obj);
            mOBj.transform.SetParent(parent);
            mOBj.transform.position = pos[i];
            // The container prefab must carry an ObstacleController, and pos needs at least
            // obstacle.Count entries.
            mOBj.GetComponent<ObstacleController>().SetObstacleData(LoadObj(Common.obstaclePath + obstacle[i].Name));
            yield return null;
        }
    }

    private GameObject LoadObj(string path)
    {
        if (this.path.IndexOf(path) != -1)
        {
            return obstacle[this.path.IndexOf(path)];
        }
        else
        {
            // Resources.Load returns null for a missing path; that null is cached too, and
            // SetObstacleData then adds nothing.
            GameObject prefab = Resources.Load(path) as GameObject;
            this.path.Add(path);
            this.obstacle.Add(prefab);
            return prefab;
        }
    }
}
