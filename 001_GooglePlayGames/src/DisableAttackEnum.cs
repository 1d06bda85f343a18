using UnityEngine;
using EvvaRio;
/// <summary>
/// eNull is 0, so eNum is 6, the count of values before it.
/// </summary>
enum DisableAttackEnum
{
    eNull = 0,  //敵に攻撃される
    eArrow,       //矢にのみ攻撃
    eSorwd,        //剣にのみ攻撃
    eWind,           //風にのみ攻撃
    eThunder,       //雷にのみ攻撃
    eFlame,          //火にのみ攻撃
    eNum,
}
