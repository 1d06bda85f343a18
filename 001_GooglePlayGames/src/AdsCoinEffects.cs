/*
 * Spawns the coin-reward effect prefabs once and then hides itself, and keeps itself hidden
 * whenever the device has no network. Start and OnApplicationPause (on resume only) check
 * Application.internetReachability and deactivate this object when offline. createEffects is
 * called by AdvertisingController.AddCoinBonus after an ad is watched to the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsCoinEffects : MonoBehaviour {

    public List<GameObject> addCoinEffects;

    /// <summary>
    /// World position, not local, given to every spawned effect; the default puts them all at the
    /// world origin.
    /// </summary>
    public Vector3 setPosition = new Vector3(0,0,0);
    	
    void Start () 
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                // ネットワークに接続されていない場合の処理
                this.gameObject.SetActive(false);
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                // 3G/Edgeに接続されている場合の処理
                Debug.Log("キャリアデータネットワーク経由で到達可能");
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                // wifiに接続されている場合の処理
                Debug.Log("Wifiまたはケーブル経由で到達可能");
                break;
        }
    }

    public void createEffects()
    {
        foreach (GameObject effect in addCoinEffects)
        {
            GameObject effectObj = Instantiate(effect);
            // Effects become siblings of this object, so they stay visible after this object
            // deactivates itself below.
            effectObj.transform.SetParent(this.transform.parent);
            effectObj.transform.position = setPosition;
            effectObj.transform.localScale = this.transform.parent.localScale;
        }
        // Hiding after spawning limits this to one call per activation; an empty list still hides
        // the object.
        this.gameObject.SetActive(false);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is false when the app returns to the foreground, so the network check reruns
        // on every resume.
        if (!pauseStatus)
        {
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:
                    // ネットワークに接続されていない場合の処理
                    this.gameObject.SetActive(false);
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    // 3G/Edgeに接続されている場合の処理
                    Debug.Log("キャリアデータネットワーク経由で到達可能");
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    // wifiに接続されている場合の処理
                    Debug.Log("Wifiまたはケーブル経由で到達可能");
                    break;
            }
        }
    }
}
