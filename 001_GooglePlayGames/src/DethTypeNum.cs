using UnityEngine;
using EvvaRio;
/// <summary>
/// Values start at 1, so eWindMagic is 9 and eNum is 10, one past the last value rather than the
/// count.
/// </summary>
enum DethTypeNum
    {

    eNomal = 1,    //通常死
    eRiver,         //川に落ちた時
    eFlameMagic,    //火の魔法
    eThunderMagic,  //雷の魔法
    eSlash,         //剣に切られたとき
    eArrow,         //矢に射抜かれたとき
    eCourseOut,     //コースアウト
    eTimeUp,        //時間切れになったとき
    eWindMagic,     //風の魔法

    eNum,       
    }
