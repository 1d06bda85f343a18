/*
 * Awards end-of-run bonus coins by score threshold and plays the reward display. BonusCoin takes
 * the last criterion in list order whose score is reached and scales its coins by the character's
 * skill rate in standard mode. It then adds the truncated amount to the player's coins and saves.
 * The display is shown at once, or after delayTime in Update when the player has played before and
 * has not just gained a character. Update deactivates the object once the playing animations end.
 * IsGetBonusCoin repeats the threshold scan without the rate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// Bonus coin calc.
/// スコアによるボーナスコインを加算する機能
/// </summary>
public class BonusCoinCalc : MonoBehaviour {
    
	public Text scoreText;
    public Text coinText;

    public Animation animaCoin;
    public Animation animaWallet;
    public Animation animaText;
    public float delayTime;

    /// <summary>
    /// Scanned in list order and the last match wins, so with ascending scores the highest reached
    /// threshold is used.
    /// </summary>
    public List<BonusCoinCriteria> bonusCoinCriteria;

    // ボーナス条件を満たしているかのフラグ
    private bool isPlay = false;

    // 一回プレイしたかのフラグ
    private bool wasPlay = false;

    // タイムカウント
    private float timeCount = 0f;

    /// <summary>
    /// Fractional because the skill rate may scale it; only BonusCoin sets it, and it keeps its
    /// value from any earlier call.
    /// </summary>
    private float coins;
    private int score;

    private bool isBonusUp;
    private float bonusRate;

    public string breakthrough = "歩突破!!";
    public string breakthrough_t = "ポイント突破!!";

    public string bonusUp = "スキルボーナス!!";

    public string coinUnitText = "こいんゲット!!";

    // Update is called once per frame
	void Update ()
    {
        
        if(isPlay)
        {
            // Runs only after BonusCoin arms the delay. The timer and flag are reset when the
            // display fires, so it fires once.
            timeCount += Time.deltaTime;
            if(timeCount >= delayTime)
            {
                timeCount = 0f;
                isPlay = false;
                wasPlay = true;

                if(scoreText != null)
                {
                    scoreText.text = score.ToString () + ( Player.GetPlayer ().GetIsGameModeTreasure () ? breakthrough_t : breakthrough);
                }
                if(coinText != null)
                {
                    coinText.text = "+" + coins.ToString() + coinUnitText;
                    }
                // The coin or wallet animation is chosen by the raw skill rate, not by isBonusUp,
                // so a positive rate outside standard mode still plays the wallet one.
                if(animaCoin != null && bonusRate <= 0f)
                {
                    animaCoin.Play ();
                }
                if(animaWallet != null && bonusRate > 0f)
                {
                    animaWallet.Play ();
                }
                if(animaText != null)
                {
                    animaText.Play ();
                }
            }
        }

        // The object is turned off once the animation picked by bonusRate and the text animation
        // have both stopped; one that is not set counts as stopped.
        if(wasPlay)
        {
            Animation anima = bonusRate > 0f ? animaWallet : animaCoin;
            if(!(anima != null && anima.isPlaying) && !(animaText != null && animaText.isPlaying))
            {
                gameObject.SetActive (false);
            }
        }
	}

    public void BonusCoin(int score)
    {
        bonusRate = GameObject.Find ("Player").GetComponent<GameCharacter> ().GetSkill ().ScoreBonusRate;
        isBonusUp = bonusRate > 0f && Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd;
        // Example: with criteria 100→10 and 500→50, a score of 600 and a rate of 1.5 in standard
        // mode, this.score becomes 500 and coins becomes 75.
        float rate = isBonusUp ? bonusRate : 1f;
        foreach(BonusCoinCriteria criteria in bonusCoinCriteria)
        {
            if(score >= criteria.score)
            {
                this.score = criteria.score;
                coins = criteria.coin * rate;
            };
        }
        // When no threshold is reached on a first call, coins stays 0 and the object is destroyed;
        // the zero is still added and saved below.
        if (coins == 0) {
        	Destroy (gameObject);
        }
        else if(Player.GetPlayer().GetPlayCount() != 0 && !Player.GetPlayer().GetIsGetCharacter())
        {
            isPlay = true;
        }
        else
        {
            wasPlay = true;

            if(scoreText != null)
            {
                scoreText.text = this.score.ToString () + (Player.GetPlayer ().GetIsGameModeTreasure () ? breakthrough_t : breakthrough);
            }
            if(coinText != null)
            {
                coinText.text = "+" + coins.ToString () + coinUnitText;
            }
            if(animaCoin != null && bonusRate <= 0f)
            {
                animaCoin.Play ();
            }
            if(animaWallet != null && bonusRate > 0f)
            {
                animaWallet.Play ();
            }
            if(animaText != null)
            {
                animaText.Play ();
            }
        }

        // Saved data is reloaded before the coin total is read and saved again after it is raised.
        // The cast drops any fraction, so 7.5 bonus coins add 7.
        GameData.GetInstance ().Load ();
        int coin = Player.GetPlayer().GetCoin();
        coin += (int)coins;
        Player.GetPlayer().SetCoin(coin);
			GameData.GetInstance ().Save ();
	}

    public bool IsGetBonusCoin(int score)
    {
        int coin = 0;
        foreach(BonusCoinCriteria criteria in bonusCoinCriteria)
        {
            if(score >= criteria.score)
            {
                coin = criteria.coin;
            };
        }

        // Ignores the skill rate; returns true when the last reached threshold in list order
        // grants a positive coin count.
        return( coin > 0 );
    }
}

[System.Serializable]
public class BonusCoinCriteria
{
    public int score;
    public int coin;
}
