using UnityEngine;
using EvvaRio;

/// <summary>
/// Pays the share reward: adds the coins, saves, lets the run controller pick up the new total and
/// plays the coin effect.
/// </summary>
public class ShareEffectsController : MonoBehaviour {

    public int addCoin = 30;    //シェアで貰えるコイン

    public void PushShareButton () {
        Player.GetPlayer ().SetCoin (Player.GetPlayer ().GetCoin () + addCoin);
        EL_Singleton<GameData>.GetInstance ().Save ();
        GameObject.Find ("GameController").GetComponent<GameContoroller> ().LoadCoin ();
        GameObject.Find ("Coin").GetComponentInChildren<CoinNumberController> ().BonusEffect ();
    }
}
