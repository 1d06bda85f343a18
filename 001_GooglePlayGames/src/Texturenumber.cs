/*
 * Texture indices: open eyes is 0, closed eyes 1 and rejoice 2.
 */
using UnityEngine;
using EvvaRio;
enum TextureNumber
{
    eOpenEyes = 0,
    eCloseEyes, 
    eRejoice,

}
