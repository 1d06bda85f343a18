/*
 * Shows or hides the coin-unlock confirmation panel and writes the coin cost followed by
 * fixedPhrase into coinText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationWindow : MonoBehaviour
{
    //アンロック画面
    public Text coinText;
    public string fixedPhrase = "コイン使います";

    string coinStr = string.Empty;

    // Use this for initialization
    void Start()
    {
        if (coinText == null)
        {
            Debug.LogWarning("Not set 'coinText'.");
        }
    }

    /// <summary>
    /// アンロックの描画制御
    /// </summary>
    public void ViewWindow(int coin, bool isView = true)
    {
        // Hiding (isView false) only deactivates the object and leaves the text as it is.
        gameObject.SetActive(isView);

        if (isView)
        {
            // The label is built only the first time the window is shown; later calls keep the
            // first amount even if coin differs.
            if (coinStr == string.Empty || coinStr == null)
            {
                coinStr = coin.ToString();

                if (coinText != null)
                {
                    coinText.text = coinStr + fixedPhrase;
                }
                else
                {
                    Debug.LogWarning("Not set 'coinText'.");
                }
            }
        }
    }
}
