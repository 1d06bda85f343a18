/*
 * Clones one magician prefab per data entry, one per frame, through a coroutine on the instance
 * registered in Awake. Each clone is placed at pos[i] under parent and given data[i].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//マジシャンの生成
public class HomingMagicianLoader : MonoBehaviour
{
    public static HomingMagicianLoader myself;
    // Use this for initialization
    void Awake()
    {
        myself = this;
    }

    public static void InstanceAsync(List<HomingMagicianData> data, List<Vector3> pos, GameObject obj, Transform parent)
    {
        // Works only after this loader's Awake has set myself.
        myself.StartCoroutine(myself.CreateObject(data, pos, obj, parent));
    }


    //時間かかるかもしれないから非同期で
    public IEnumerator CreateObject(List<HomingMagicianData> data, List<Vector3> pos, GameObject obj, Transform parent)
    {
        for (int i = 0; i < data.Count; i++)
        {
            GameObject mOBj = Instantiate(obj);
            mOBj.transform.SetParent(parent);
            mOBj.transform.position = pos[i];

            HomingMagician mHundle = mOBj.GetComponent<HomingMagician>();
            // The prefab must carry a HomingMagician component, or this call fails.
            mHundle.SetData(data[i]);

            yield return null;
        }
    }
}
