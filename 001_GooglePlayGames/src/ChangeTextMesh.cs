using UnityEngine;

public class ChangeTextMesh : MonoBehaviour {

    // スコアの表示を数字に変更
    public void SetScoreText(int num)
    {
        // Needs a TextMesh on the same object.
        gameObject.GetComponent<TextMesh> ().text = num.ToString ();
    }
}
