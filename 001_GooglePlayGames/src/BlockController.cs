/*
 * Road block that becomes removable in Start when its inherited removeAfterTouches is positive,
 * and reports whether it can be passed through.
 */
using UnityEngine;
using RoadCrossing_Custom;

public class BlockController : RCGBlock {
    // ブロックが貫通できるか
    public bool isPenetration = false;
  // Use this for initialization
  void Start () {
        if (removeAfterTouches > 0) {
            isRemovable = true;
        } 
        
	}
  // 障害物が貫通できるかを判定
    public bool GetIsPenetration() {
        return isPenetration;
    }
}
