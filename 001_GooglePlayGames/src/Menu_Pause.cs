/*
 * Pause menu that adds nothing to the base Menu behaviour.
 */
using UnityEngine;
using EvvaRio;

public class Menu_Pause : Menu
{
}
