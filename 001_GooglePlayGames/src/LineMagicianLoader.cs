/*
 * Clones one magician prefab per data entry, one per frame, through a coroutine on the instance
 * registered in Awake. Each clone is placed at pos[i] under parent and handed data[i].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//マジシャンの生成
public class LineMagicianLoader : MonoBehaviour
{
    public static LineMagicianLoader myself;
    // Use this for initialization
    void Awake()
    {
        myself = this;
    }

    public static void InstanceAsync(List<LineMagicianData> data, List<Vector3> pos, GameObject obj, Transform parent)
    {
        // Needs a loader whose Awake has already assigned myself.
        myself.StartCoroutine(myself.CreateObject(data, pos, obj, parent));
    }


    //時間かかるかもしれないから非同期で
    public IEnumerator CreateObject(List<LineMagicianData> data, List<Vector3> pos, GameObject obj, Transform parent)
    {
        for (int i = 0; i < data.Count; i++)
        {
            GameObject mOBj = Instantiate(obj);
            mOBj.transform.SetParent(parent);
            mOBj.transform.position = pos[i];

            LineMagician mHundle = mOBj.GetComponent<LineMagician>();
            // The prefab must carry a LineMagician component, or this call fails.
            mHundle.SetData(data[i]);

            yield return null;
        }
    }
}
