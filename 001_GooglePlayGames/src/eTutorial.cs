/*
 * Tutorial steps, implicitly numbered 0 to 4, ending with eEndTutorial.
 */
using UnityEngine;
using EvvaRio;
enum eTutorial
{
    eStandard_Score,
    eStandard_Treasure,
    eMenu,
    eClassic,
    eEndTutorial
}
