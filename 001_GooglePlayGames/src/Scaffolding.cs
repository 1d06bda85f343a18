/*
 * Keeps the player's contact counter equal to the number of scaffolds they overlap, adding on
 * enter and subtracting on exit. River treats a counter of 0 or less as standing in water.
 */
using UnityEngine;

public class Scaffolding : MonoBehaviour {

    /// <summary>
    /// プレイヤーが足場に触れた時に呼ぶ関数
    /// </summary>
    /// <param name="collision"></param>
    /// <returns>なし</returns>
    void OnTriggerEnter(Collider collision)
    {
        //当たったのがプレイヤーなら
        if (collision.tag == "Player")
        {
            // Updates the first object tagged Player, which may differ from the collider that
            // touched.
            GameCharacter gameCharacter = GameObject.FindWithTag("Player").GetComponent<GameCharacter>();
            gameCharacter.AddContactCounter();
        }
    }

    /// <summary>
    /// プレイヤーが離れた時に呼ぶ関数
    /// </summary>
    /// <param name="collision"></param>
    /// <returns>なし</returns>
    void OnTriggerExit(Collider collision)
    {
        //当たったのがプレイヤーなら
        if (collision.tag == "Player")
        {
            GameCharacter gameCharacter = GameObject.FindWithTag("Player").GetComponent<GameCharacter>();
            gameCharacter.SubContactCounter();
        }
    }
}
