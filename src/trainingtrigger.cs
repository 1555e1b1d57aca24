/*
 * Until GameManager.ispassed is set, shows GamePanel's mobile object while the player is inside
 * this trigger and hides it on exit.
 */
using UnityEngine;

public class trainingtrigger : MonoBehaviour {
  void Start() {

  }

  void Update() {

  }

  void OnTriggerEnter(Collider other) {
    if (GameManager.ispassed) {
      return;
    }
    if (other.tag == "Player") {
      GamePanel._this.mobile.SetActiveRecursively(true);
    }
  }

  void OnTriggerExit(Collider other) {
    if (GameManager.ispassed) {
      return;
    }
    if (other.tag == "Player") {
      GamePanel._this.mobile.SetActiveRecursively(false);
    }
  }
}
