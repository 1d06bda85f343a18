/*
 * Displays the player's coin count, either set directly or counted up one at a time during the
 * gauge. It can also play a bonus effect that resyncs the count with saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;


public class CoinNumberController : MonoBehaviour
{
    public bool isRisult = false;
    public GameObject addBonusEffect;

    /// <summary>
    /// Running count used by SetCoinText. SetCoins changes only the text, not this value.
    /// </summary>
    private int temCoins = 0;
    private RectTransform viewCoins;
    private GameContoroller gameController;
    private Text coinText;

    /// <summary>
    /// コイン数表示の初期化を行います
    /// </summary>
    void Start()
    {
        GameData.GetInstance().Load();
        int coins = Player.GetPlayer().GetCoin();
        coinText = GetComponentInChildren<Text>();
        coinText.text = coins.ToString();
        temCoins = coins;
    }


    void Update()
    {

    }
    /// <summary>
    /// コイン数表示をセットします
    /// </summary>
    /// <param name="coins">Number.</param>
    public void SetCoins(int coins)
    {
        coinText.text = coins.ToString();
    }
    public void BonusEffect()
    {
        if (addBonusEffect != null)
        {
            GameObject effect = Instantiate(addBonusEffect);
            // Parents the effect to the object named Coin_Image and matches this object's scale.
            Transform image = GameObject.Find("Coin_Image").transform;
            effect.transform.SetParent(image);
            effect.transform.position = image.position;
            effect.transform.localScale = transform.localScale;
        }
        SetCoins(Player.GetPlayer().GetCoin());
        temCoins = Player.GetPlayer().GetCoin();
    }

    /// <summary>
    /// ゲージによるコイン数の保管をします
    /// </summary>
    public void SetCoinText()
    {
        // Adds one per call, capped at Common.maxCoin.
        temCoins++;
        if (temCoins >= Common.maxCoin)
        {
            temCoins = Common.maxCoin;
        }
        coinText.text = temCoins.ToString();
    }
}
