/*
 * Pairs an item ID with whether it was obtained first time.
 */
using UnityEngine;

public class GetItems
{
    public int itemID { get; set; }
    public bool isFirstGet { get; set; }
}
