/*
 * Kills the player in the river when no scaffold is under them.
 */
using UnityEngine;

public class River : MonoBehaviour
{
    private bool isDie;

    /// <summary>
    /// Runs on every physics step while the player stays inside. Die is sent each time, but isDie
    /// limits DropDownRiver to a single call, made once the character reports itself inactive.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        //当たったのがプレイヤーなら
        if (collision.tag == "Player")
        {
            GameCharacter gameCharacter = GameObject.FindWithTag("Player").GetComponent<GameCharacter>();

            //足場のコンタクトカウンターが０か
            //ジャンプしているか
            if (gameCharacter.GetContactCounter() <= 0 && !gameCharacter.GetIsMove())
            {
                gameCharacter.SendMessage("Die", Common.deadTypeRiver);
                if (!gameCharacter.GetIsActive() && !isDie)
                {
                    gameCharacter.DropDownRiver();
                    isDie = true;
                }
            }
        }
    }
}
