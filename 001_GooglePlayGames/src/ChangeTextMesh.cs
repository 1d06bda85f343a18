/*
 * Shows an integer score as the text of this object's TextMesh.
 */
using UnityEngine;

public class ChangeTextMesh : MonoBehaviour {

    // スコアの表示を数字に変更
    public void SetScoreText(int score)
    {
        gameObject.GetComponent<TextMesh> ().text = score.ToString ();
    }
}
