/*
 * Captures what renderCamera sees, shows it on this object's Image and writes it out as a PNG.
 * RenderTexToTexture2D points the camera at the RenderTexture, renders and reads size pixels back.
 * Callers must then give the camera back to the screen and clear the active RenderTexture. The
 * first Update does this once through RendreTexToSprite, which also writes the PNG to the Android
 * external cache directory; SetRendreTextre repeats it on demand.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class RenderView : MonoBehaviour {

    public RenderTexture rendre;
    public Camera renderCamera;

    private Sprite thisSprite;
    private RectTransform thisRect;
    private Image thisImage;

    public Vector2 size = new Vector2(512, 512);

    /// <summary>
    /// Cleared after the first capture so Update renders only once.
    /// </summary>
    private bool canSet = true;

	// Use this for initialization
	void Start () {
        thisImage = gameObject.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        if(canSet)
        {
            thisImage.sprite = RendreTexToSprite ();
            canSet = false;
        }
	}

    public void UpLoadPNG()
    {
        Texture2D tex = RenderTexToTexture2D ();
        // カメラが画面に描けるように戻す
        renderCamera.targetTexture = null;
        // Without these two resets, the camera would keep drawing into the RenderTexture instead
        // of the screen.
        RenderTexture.active = null;

        byte[] png = tex.EncodeToPNG ();

        Debug.Log("save path  " + Application.persistentDataPath + "/" + Common.screenshotName);
        File.WriteAllBytes ( Application.persistentDataPath + "/" + Common.screenshotName , png );
    }

    public void UpLoadPNG(Texture2D tex)
    {
        if (tex != null)
        {
            byte[] png = tex.EncodeToPNG ();
            string path = string.Empty;

            // Asks the current Android activity for its external cache directory through JNI; the
            // PNG is written there under screenshotName.
            using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject> ("currentActivity"))
                {
                    using (AndroidJavaObject extDir = activity.Call<AndroidJavaObject> ("getExternalCacheDir")) //外部記憶装置への出力先
                    {
                        path = extDir.Call<string> ("getCanonicalPath") + "/" + Common.screenshotName;
                    }
                }
            }

            File.WriteAllBytes (path, png);
        }
    }

    public Sprite RendreTexToSprite()
    {
        if (renderCamera != null)
        {
            Texture2D tex = RenderTexToTexture2D ();

            UpLoadPNG (tex);

            renderCamera.targetTexture = null;
            RenderTexture.active = null;

            return Sprite.Create (tex, new Rect (0, 0, size.x, size.y), Vector2.zero);
        }
        else
        {
            Debug.Log ("renderCamera is null.");
            return null;
        }
    }

    public Texture2D RenderTexToTexture2D()
    {
        Texture2D tex = new Texture2D ((int)size.x, (int)size.y, TextureFormat.ARGB32, false);

        renderCamera.targetTexture = rendre;
        renderCamera.Render ();
        // ReadPixels copies from the active RenderTexture, so this must be set after Render and
        // before the read.
        RenderTexture.active = rendre;

        tex.ReadPixels (new Rect (0, 0, size.x, size.y), 0, 0);
        tex.Apply ();

        return tex;
    }

    public void SetRendreTextre()
    {
        thisImage.sprite = RendreTexToSprite ();
        thisImage.color = new Color (thisImage.color.r, thisImage.color.g, thisImage.color.b, 255);
    }
}
