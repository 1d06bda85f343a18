using UnityEngine;
using EvvaRio;

/// <summary>
/// eNull is 0, so eNum is 10, the count of values before it.
/// </summary>
enum IconEnum
{
    eNull = 0,  //未設定
    eArrow,    　//矢
    eSorwd,     //剣
    eWind,       //風
    eThunder,   //雷
    eFlame,     //火
    eCoin,      //コイン
    eItems,     //アイテム
    eKey,        //鍵
    eBackDeadLine,//最終ライン
    
    eNum,
}
