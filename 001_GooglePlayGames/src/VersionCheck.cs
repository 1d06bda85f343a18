/*
 * Runs a one-time update check on the first startup. It hides this object's children and compares
 * the version in a bundled JSON resource with one downloaded from the server. It then either shows
 * the children again as an update prompt or destroys the object. PushYes opens the chosen store
 * link and PushNo hides the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MiniJSON;

public class VersionCheck : MonoBehaviour
{
    public string androidUrl = "http://store.example/game/storelink_android/";
    public string iosUrl = "http://store.example/game/storelink_ios/";
    public string iosJson = "http://files.example/game/ios.json";
    public string androidJson = "http://files.example/game/android.json";
    string url = string.Empty;
    string os = string.Empty;
    string store = string.Empty;

    // ::Public Functions
    public void PushYes()
    {
        Application.OpenURL(store);
    }
    public void PushNo()
    {
        this.gameObject.SetActive(false);
    }

    // ::Protecte/Private Functions
    List<GameObject> child = new List<GameObject>();
    /// <summary>
    /// Every early yield break leaves the children hidden and the object alive; only a completed
    /// comparison shows them or destroys the object.
    /// </summary>
    IEnumerator Start()
    {
        if (true == EvvaRio.Player.GetPlayer().GetIsInitialStartUp())
        {
            // The flag is cleared before any network work, so a failed check does not run again
            // while the flag stays false.
            EvvaRio.Player.GetPlayer().SetIsInitialStartUp(false);
            foreach (Transform childTransform in this.gameObject.transform)
            {
                child.Add(childTransform.gameObject);
                childTransform.gameObject.SetActive(false);
            }
        
            // The Android store link and JSON address are always chosen here; os also selects the
            // platform entry in the local JSON.
            os = "android";
            store = androidUrl;
            url = androidJson;

            TextAsset versionText = Resources.Load("JSON/version") as TextAsset;
            Debug.Log(versionText.text);
            //ローカルバージョンのJSONをいれてみる
            IDictionary lVersionDict = Json.Deserialize(versionText.text) as IDictionary;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
            }
            else
            {
                Debug.LogError("not network");
                yield break;
               
            }




            using (WWW serverVersion = new WWW(url))
            {
                yield return serverVersion;

                if (!string.IsNullOrEmpty(serverVersion.error))
                {
                    Debug.LogError("http ERROR: " + serverVersion.error);
                  

                    yield break;
                }

                Debug.Log(serverVersion.text);
                //現在のサーバーバージョン
                IDictionary sVersionDict = Json.Deserialize(serverVersion.text) as IDictionary;
                // Local JSON is read as last, then platform, then version, while server JSON is
                // read as last, then version.
                lVersionDict = lVersionDict["last"] as IDictionary;
                lVersionDict = lVersionDict[os] as IDictionary;
                // MiniJSON returns whole numbers as long, so a version written with a decimal
                // point would come back as double and this cast would throw.
                long lversion = (long)lVersionDict["version"];

                Debug.Log("lversion : " + lversion);
                sVersionDict = sVersionDict["last"] as IDictionary;
                long sversion = (long)sVersionDict["version"];
                Debug.Log("sversion : " + sversion);

                // Example: local 3 against server 4 shows the prompt, while a server version of 3
                // or lower destroys the object.
                if (lversion < sversion)
                {
                    //バージョンが上だったらChildBaseを起動する
                    EvvaRio.Player.GetPlayer().SetCanUpdata(true);
                    for (int ii = 0; ii < child.Count; ii++)
                    {
                        child[ii].SetActive(true);
                    }
                }
                else
                {
                    Destroy(this.gameObject);
                }
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
     


    }
}
