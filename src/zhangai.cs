/*
 * Makes the collider a trigger, so it stops blocking, when any checked GameManager flag is set.
 */
using UnityEngine;

public class zhangai : MonoBehaviour {
  void Start() {
    if (GameManager.isinvisibleandspeed || GameManager.isenergy || GameManager.issaved || GameManager.isheadstart) {
      if (!collider.isTrigger) {
        collider.isTrigger = true;
      }
    }
  }
}
