using UnityEngine;
using UnityEngine.UI;

public class ViewScreenshot : MonoBehaviour {

	/// <summary>
	/// Reads the single file saved under screenshotName by RenderView and ScreenShot, once the
	/// WWW request is done.
	/// </summary>
	public void SetScrrenshot()
    {
        Debug.Log ("ANDROID");
        string path = "file://" + Application.persistentDataPath + "/" + Common.screenshotName;
        WWW www = new WWW (path);
        // 読み込みが終わるまで待つ
        while (!www.isDone) { }

        Sprite screenshot = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), Vector2.zero);

        Image image = this.gameObject.GetComponent<Image> ();
        image.sprite = screenshot;
        image.SetNativeSize ();
    }

    // 保存されたスクリーンショットを取得
    public void SetScrrenshot(int num)
    {
        Debug.Log ("ANDROID");
        string path = "file://" + Application.persistentDataPath + "/" + (num.ToString()) + Common.screenshotName;
        WWW www = new WWW (path);
        // 読み込みが終わるまで待つ
        while (!www.isDone) { }

        Sprite screenshot = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), Vector2.zero);

        Image image = this.gameObject.GetComponent<Image> ();
        image.sprite = screenshot;
        image.SetNativeSize ();
    }

    
    // Update is called once per frame
    void Update () {
	
	}
}
