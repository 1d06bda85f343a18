/*
 * Downloads asset bundles, caches them per type key, and reports the outcome through a shared
 * flag. DownLoad and LoadCache first build mURL with CreateURL and set mVersion, then start a
 * coroutine that fetches through Unity's cache when caching is enabled. That coroutine waits in
 * WaitForDoneOrTimedOut until the request is done, times out or loses the network, then stores the
 * bundle under its type. Callers yield on the returned instruction and then read GetLastResult.
 * The getters and IsLoaded look up the same map, and ClearBundles unloads and empties it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace EvvaRio
{
    /// <summary>
    /// AssetBundleManager クラス(シングルトン)
    /// 
    /// アセットでリソースを管理
    /// </summary>
    public class AssetBundleManager : EL_Singleton<AssetBundleManager>
    {
        /// <summary>
        /// Maps a type key to its bundle. The key is the same string CreateURL puts into the file
        /// name.
        /// </summary>
        Dictionary<string, AssetBundle> mAssetBundleMap;
        //Bundle情報
        string mURL;
        /// <summary>
        /// This version is passed to LoadFromCacheOrDownload. DownLoad and the three-argument
        /// LoadCache set it, the two-argument LoadCache reuses it, and Initialize starts it at 1.
        /// </summary>
        int mVersion;
        /// <summary>
        /// The process coroutines set this at their start and at their end, so it only reflects a
        /// finished fetch once the returned instruction has completed.
        /// </summary>
        bool mLastDownloadResult;

        //設定
        float mDownloadTimeout = 600f;

        /// <summary>
        /// コンストラクタ（ 使用禁止 ）
        /// </summary>
        public AssetBundleManager()
        {
        }

        /// <summary>
        /// DownLoad URLの設定
        /// </summary>
        /// <param name="iURL"></param>
        public void SetURL(string iURL)
        {
            // CreateURL overwrites mURL on every DownLoad or LoadCache. A value set here only
            // reaches a process coroutine that is started directly.
            mURL = iURL;
        }

        /// <summary>
        /// AssetBundle がロードされているか　チェック
        /// </summary>
        /// <param name="iType"></param>
        /// <returns></returns>
        public bool IsLoaded(string iType)
        {
            // This checks only that the key exists. An entry can exist and still hold a null
            // bundle.
            return mAssetBundleMap.ContainsKey(iType);
        }

        /// <summary>
        /// Material の取得
        /// </summary>
        /// <param name="iResourceName"></param>
        /// <param name="iTextureName"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        public Material GetMaterial(string iResourceName, string iTextureName, string iType)
        {
            Material aMat = null;
            Texture2D aTextureRGB = null;
            // The null check catches an entry that holds null. A type with no entry at all makes
            // the dictionary indexer throw KeyNotFoundException before anything is logged.
            if (mAssetBundleMap[iType] == null)
            {
                GameDebug.Log("Failed DownLoaded: " + iType);
                return null;
            }

            aMat.mainTexture = aTextureRGB;

            return aMat;
        }

        /// <summary>
        /// Texture の取得
        /// </summary>
        /// <param name="iTextureName"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        public Texture GetTexture(string iTextureName, string iType)
        {
            Texture aTexture = null;
            if (mAssetBundleMap[iType] == null)
            {
                GameDebug.Log("Failed DownLoaded: " + iType);
                return null;
            }

            return aTexture;
        }

        /// <summary>
        /// Text の取得
        /// </summary>
        /// <param name="iName"></param>
        /// <returns></returns>
        public TextAsset GetText(string iName)
        {
            // The type key defaults to "XML".
            return GetText(iName, "XML");
        }

        /// <summary>
        /// Text の取得
        /// </summary>
        /// <param name="iName"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        public TextAsset GetText(string iName, string iType)
        {
            TextAsset aData = null;
            if (mAssetBundleMap[iType] == null)
            {
                GameDebug.Log("Failed DownLoaded: " + iType);
                return null;
            }

            return aData;
        }

        /// <summary>
        /// Prefab の取得
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="iName"></param>
        /// <returns></returns>
        public GameObject GetResource(string iType, string iName)
        {
            GameObject aResource = null;
            if (mAssetBundleMap[iType] == null)
            {
                GameDebug.Log("Failed DownLoaded: " + iType);
                return null;
            }

            return aResource;
        }

        /// <summary>
        /// ｱｾｯﾄﾊﾞﾝﾄﾞﾙのﾘｿｰｽ解放
        /// </summary>
        public void ClearBundles()
        {
            // Only values are read while the keys are enumerated. The map is cleared after the
            // loop, because changing it during enumeration throws.
            foreach (string aKey in mAssetBundleMap.Keys)
            {
                if (mAssetBundleMap[aKey] != null)
                {
                    // Unload(false) frees the bundle data but keeps the objects already loaded
                    // from it.
                    mAssetBundleMap[aKey].Unload(false);
                }
            }
            // 解放したバンドルはロード済みとしない
            mAssetBundleMap.Clear();
            // This starts Unity's sweep of assets that are no longer referenced. The returned
            // operation is not waited on here.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Bundle マップに追加　Updateあり。
        /// </summary>
        /// <param name="iURL"></param>
        /// <param name="iType"></param>
        /// <param name="iVersion"></param>
        /// <returns></returns>
        public YieldInstruction DownLoad(string iURL, string iType, int iVersion)
        {
            // The coroutine reads mURL and mVersion from fields, so both must be set before
            // StartCoroutine. The coroutine runs synchronously up to its first yield.
            CreateURL(iURL, iType);
            mVersion = iVersion;
            // The Coroutine is returned so a caller can yield on it and then call GetLastResult.
            return StartCoroutine(DownLoadProcess(iType));
        }

        /// <summary>
        /// DownLoad Process
        /// </summary>
        /// <param name="iType"></param>
        /// <returns></returns>
        public IEnumerator DownLoadProcess(string iType)
        {
            // The flag starts at false, so an empty URL, a timeout, a lost network or an error all
            // report failure. Only the final line sets it to true.
            mLastDownloadResult = false;
            //通信環境不備
            if (mURL.Length <= 0)
            {
                yield break;
            }

            WWW aDownload;
			if (Caching.enabled)
			{
				// Waits frame by frame until Unity's cache system is ready before loading through
				// it.
				while (!Caching.ready) { yield return null; }
				// Returns the cached copy for this version if one is stored; otherwise it
				// downloads the bundle and caches it.
				aDownload = WWW.LoadFromCacheOrDownload(mURL, mVersion);
			}
			else
			{
				// Without caching, a plain request downloads the bundle every time.
				aDownload = new WWW(mURL);
			}
            // When this returns, the request may still be unfinished if the wait ended by timeout
            // or because the network became unreachable.
            yield return StartCoroutine(WaitForDoneOrTimedOut(aDownload, mDownloadTimeout));

            // A request that is not done, or one with error text, counts as failure. The request
            // is disposed and mLastDownloadResult stays false.
            if (!aDownload.isDone || !string.IsNullOrEmpty(aDownload.error))
            {
                GameDebug.LogError(aDownload.error);
                aDownload.Dispose();
                yield break;
            }

            // An existing key is assigned instead of added, because Dictionary.Add throws on a
            // duplicate key.
            if (mAssetBundleMap.ContainsKey(iType))
            {
                mAssetBundleMap[iType] = aDownload.assetBundle;
            }
            else
            {
                mAssetBundleMap.Add(iType, aDownload.assetBundle);
            }
            mAssetBundleMap[iType].Unload(false);

            aDownload.Dispose();
            aDownload = null;

            mLastDownloadResult = true;
        }

        /// <summary>
        /// Bundle マップに追加　Updateなし。
        /// </summary>
        /// <param name="iURL"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        public YieldInstruction LoadCache(string iURL, string iType)
        {
            // Uses the version from the last DownLoad or LoadCache call, or 1 if neither has run
            // since Initialize.
            return LoadCache(iURL, iType, mVersion);
        }

        /// <summary>
        /// Bundle マップに追加　Updateなし。
        /// </summary>
        /// <param name="iURL"></param>
        /// <param name="iType"></param>
        /// <param name="iVersion"></param>
        /// <returns></returns>
        public YieldInstruction LoadCache(string iURL, string iType, int iVersion)
        {
            CreateURL(iURL, iType);
            mVersion = iVersion;
            return StartCoroutine(LoadCacheProcess(iType));
        }

        /// <summary>
        /// Load Cache Process
        /// </summary>
        /// <param name="iType"></param>
        /// <returns></returns>
        public IEnumerator LoadCacheProcess(string iType)
        {
            // Unlike DownLoadProcess, this starts at true, so an empty URL or a type that already
            // holds a non-null bundle ends as success without any fetch.
            mLastDownloadResult = true;
            //通信環境不備
            if (mURL.Length <= 0)
            {
                yield break;
            }

            // 既にデータがあれば何もしない
            if (mAssetBundleMap.ContainsKey(iType) && mAssetBundleMap[iType] != null)
            {
                yield break;
            }

            // From here on, failure is the default until the bundle has been stored.
            mLastDownloadResult = false;
            WWW aDownload;
            if (Caching.enabled)
            {
                while (!Caching.ready) { yield return null; }
                aDownload = WWW.LoadFromCacheOrDownload(mURL, mVersion);
            }
            else
            {
                aDownload = new WWW(mURL);
            }
            yield return StartCoroutine(WaitForDoneOrTimedOut(aDownload, mDownloadTimeout));

            if (!aDownload.isDone || !string.IsNullOrEmpty(aDownload.error))
            {
                GameDebug.LogError(aDownload.error);
                aDownload.Dispose();
                yield break;
            }

            // A key that exists with a null bundle is replaced. A missing key is added.
            if (mAssetBundleMap.ContainsKey(iType))
            {
                mAssetBundleMap[iType] = aDownload.assetBundle;
            }
            else
            {
                GameDebug.Log("Add Chache");
                mAssetBundleMap.Add(iType, aDownload.assetBundle);
            }
            aDownload.Dispose();
            aDownload = null;

            mLastDownloadResult = true;
        }

        /// <summary>
        /// Timed out
        /// </summary>
        /// <param name="www"></param>
        /// <param name="iTimeOutSeconds"></param>
        /// <returns></returns>
        public IEnumerator WaitForDoneOrTimedOut(WWW www, float iTimeOutSeconds)
        {
            // Time.time and WaitForSeconds both follow Time.timeScale, so the 0.1 s polling and
            // the timeout measure scaled game time.
            float aBase = Time.time;
            while (!www.isDone)
            {
                // Gives up at once when the device reports no network. The caller then sees isDone
                // as false and treats the fetch as failed.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    break;
                }

                // Elapsed time is cut to whole seconds before the comparison. With 600, an elapsed
                // 599.9 becomes 599 and waiting goes on; 600.0 stops it.
                if ((int)(Time.time - aBase) < iTimeOutSeconds)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    break;
                }
            }

            // One more frame passes before returning, on every exit path.
            yield return null;
        }

        /// <summary>
        /// Bundle取得の結果を取得
        /// </summary>
        /// <returns></returns>
        public bool GetLastResult()
        {
            // Read this only after yielding on the returned instruction. While a process is still
            // running it holds the value set at that process's start.
            return mLastDownloadResult;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void Initialize()
        {
            // Initialize runs from EL_Singleton's Awake, so the map exists only after Awake has
            // run.
            mAssetBundleMap = new Dictionary<string, AssetBundle>();
            mVersion = 1;
            mLastDownloadResult = false;
        }

        /// <summary>
        /// 取得先のURL作成
        /// </summary>
        /// <param name="iURL"></param>
        /// <param name="iType"></param>
        public void CreateURL(string iURL, string iType)
        {
            // For example, iURL "base" and type "XML" give
            // "base/project/Android/Resource_XML.unity3d".
            mURL = iURL + "/project/Android/Resource_" + iType + ".unity3d";
            // The query holds the current local time to the minute, so the full URL changes once
            // every minute.
            mURL += "?time=" + System.DateTime.Now.ToString("yyyyMMddHHmm");
        }

        /// <summary>
        /// Local Cache
        /// </summary>
        /// <returns></returns>
        public YieldInstruction DataLoadFromCache()
        {
            return StartCoroutine(DataLoadFromCacheProcess());
        }

        /// <summary>
        /// Local Cache Process
        /// </summary>
        /// <returns></returns>
        private IEnumerator DataLoadFromCacheProcess()
        {
            mLastDownloadResult = true;

            yield return null;
        }
    }
}
