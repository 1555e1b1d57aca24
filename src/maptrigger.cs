/*
 * Sets map.curmap to this trigger's parent when the player enters.
 */
using UnityEngine;

public class maptrigger : MonoBehaviour {
  void OnTriggerEnter(Collider other) {
    if (other.tag == "Player") {
      map.curmap = transform.parent.gameObject;
    }
  }
}
