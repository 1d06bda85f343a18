/*
 * Spreads the instantiation of floor pieces over frames. InstanceAsync runs a coroutine on the
 * instance registered in Awake, and that coroutine clones one prefab per frame, parents it and
 * places it. Item and chest clones are also given a length taken from their z position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//床ブロックの生成
public class FloorBlockLodaer : MonoBehaviour
{
    public static FloorBlockLodaer block;
    // Use this for initialization
    void Awake()
    {
        block = this;
    }

    public static void InstanceAsync(List<GameObject> objecs, List<Vector3> pos, Transform parent)
    {
        // Works only after a loader's Awake has run, since block is set only there.
        block.StartCoroutine(block.CreateObject(objecs, pos,parent));
    }


    //時間かかるかもしれないから非同期で
    public IEnumerator CreateObject(List<GameObject> objecs , List<Vector3> pos, Transform parent)
    {
        for (int i = 0; i < objecs.Count; i++)
        {
            GameObject obj = Instantiate(objecs[i]);
            obj.transform.SetParent(parent);
            // pos is read at the same index, so it needs at least as many entries as objecs.
            obj.transform.position = pos[i];

            if (obj.name == "ItemObject(Clone)")
            {
                // Unity names clones with a (Clone) suffix, so this matches instances of those
                // prefabs; the length is z truncated toward zero, e.g. 12.7 gives 12.
                obj.gameObject.GetComponent<ItemObjectController>().SetLength((int)obj.transform.position.z);
            }
            else if (obj.name == "Chest(Clone)")
            {
                obj.gameObject.GetComponent<ChestController>().SetLength((int)obj.transform.position.z);
            }
            yield return null;
        }
    }
}
