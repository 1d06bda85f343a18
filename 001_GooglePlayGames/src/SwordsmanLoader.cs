/*
 * Spawns one soldier per data entry, one per frame, through a coroutine on the instance set in
 * Awake. Unlike the magician loaders, each entry has its own prefab in obj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//敵兵の生成
public class SwordsmanLoader : MonoBehaviour
{
    public static SwordsmanLoader myself;
    // Use this for initialization
    void Awake()
    {
        myself = this;
    }

    public static void InstanceAsync(List<SwordsmanData> data, List<Vector3> pos, List<GameObject> obj, Transform parent)
    {
        // Needs a loader whose Awake has already set myself.
        myself.StartCoroutine(myself.CreateObject(data, pos, obj, parent));
    }


    //時間かかるかもしれないから非同期で
    public IEnumerator CreateObject(List<SwordsmanData> data, List<Vector3> pos,List<GameObject> obj, Transform parent)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // obj and pos are read by index, so both need at least data.Count entries.
            GameObject eOBj =Instantiate(obj[i]);
            eOBj.transform.SetParent(parent);
            eOBj.transform.position = pos[i];

            Swordsman eHundle = eOBj.GetComponent<Swordsman>();
            eHundle.SetData(data[i]);

            yield return null;
        }
    }
}
