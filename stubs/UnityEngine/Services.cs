// Stands in for Unity's WWW (real HTTP GET and file:// reads), AssetBundle/Caching, the Android Java bridge (device stand-in) and Social (sign-in/achievement service stand-in).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        public static string hostOverride;
        static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        byte[] mData;
        string mError;
        volatile bool mDone;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                string path = url.Substring(7).Split('?')[0];
                try { mData = File.ReadAllBytes(path); } catch (Exception e) { mError = "Couldn't open file " + path + ": " + e.Message; }
                mDone = true;
                return;
            }
            string target = url;
            // hostOverride, which Unity lacks, swaps the scheme and host of an absolute URL while
            // keeping its path and query.
            if (!string.IsNullOrEmpty(hostOverride) && Uri.TryCreate(url, UriKind.Absolute, out Uri u)) target = hostOverride.TrimEnd('/') + u.PathAndQuery;
            Task.Run(() =>
            {
                try
                {
                    using (HttpResponseMessage r = sClient.GetAsync(target).Result)
                    {
                        mData = r.Content.ReadAsByteArrayAsync().Result;
                        if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { mError = (e is AggregateException a ? a.InnerException ?? e : e).Message; }
                mDone = true;
            });
        }
        public string url { get; }
        public bool isDone => mDone;
        public string error => mDone ? mError : null;
        public byte[] bytes => mDone && mData != null ? mData : new byte[0];
        public string text => new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        /// <summary>
        /// Only the size in a PNG header is read and no pixels are decoded; data without that
        /// header gives an 8 by 8 texture, where Unity decodes the image itself.
        /// </summary>
        public Texture2D texture { get { int w = 8, h = 8; Texture2D.PngSize(bytes, ref w, ref h); return new Texture2D(w, h); } }
        /// <summary>
        /// Any successful download gives an empty bundle, while Unity builds the bundle from the
        /// downloaded data.
        /// </summary>
        public AssetBundle assetBundle => mDone && mError == null ? new AssetBundle() : null;
        public void Dispose() { }
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        /// <summary>
        /// The version is ignored and nothing is cached, so each call downloads again.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
    }

    public sealed class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool enabled => true;
        public static bool ready => true;
    }

    // The device: getExternalCacheDir().getCanonicalPath() answers a folder under persistentDataPath;
    // other calls are printed and answer the type's default.
    public class AndroidJavaObject : IDisposable
    {
        internal string mClass, mPath;
        internal AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) { mClass = className; Print("<init>", args); }
        void Print(string member, object[] args) { Console.WriteLine("AndroidJava: " + mClass + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")"); }
        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getExternalCacheDir" && mClass == "android.app.Activity")
            {
                string dir = Path.Combine(Application.persistentDataPath, "external_cache");
                Directory.CreateDirectory(dir);
                return (T)(object)new AndroidJavaObject { mClass = "java.io.File", mPath = dir };
            }
            if (methodName == "getCanonicalPath" && mPath != null) return (T)(object)mPath;
            Print(methodName, args);
            return default(T);
        }
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && mClass == "com.unity3d.player.UnityPlayer") return (T)(object)new AndroidJavaObject { mClass = "android.app.Activity" };
            Print(fieldName, null);
            return default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { mClass = className; }
    }

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            // The service answers only while the network is reachable.
            public void Authenticate(Action<bool> callback)
            {
                authenticated = Application.internetReachability != NetworkReachability.NotReachable;
                Console.WriteLine(authenticated ? "Social: signed in" : "Social: sign-in failed (offline)");
                callback?.Invoke(authenticated);
            }
        }
        static readonly LocalUser sUser = new LocalUser();
        public static ILocalUser localUser => sUser;
        // Reports are accepted only when signed in, as the service does.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social: achievement " + achievementID + " " + progress + (sUser.authenticated ? "" : " (not signed in)"));
            callback?.Invoke(sUser.authenticated);
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: score " + score + " on " + board + (sUser.authenticated ? "" : " (not signed in)"));
            callback?.Invoke(sUser.authenticated);
        }
        public static void ShowAchievementsUI() { Console.WriteLine("Social: achievements UI"); }
        public static void ShowLeaderboardUI() { Console.WriteLine("Social: leaderboard UI"); }
        internal static void Clear() { sUser.authenticated = false; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
