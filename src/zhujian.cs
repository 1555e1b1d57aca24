/*
 * Once the object is less than 1.9 times the player's speed ahead on z, enables its children's
 * renderers and plays its animation, a single time. At speed 100, that is under 190 units.
 */
using UnityEngine;

public class zhujian : MonoBehaviour {
  private bool animplayed;
  private float distance;
  private Transform Player;

  void Start() {
    animplayed = false;
    Player = GameObject.FindWithTag("Player").transform;
  }

  void Update() {
    distance = this.transform.position.z - Player.position.z;
    if (distance < 1.9 * UserController._this.speed && !animplayed) {
      foreach(Transform tran in transform) {
        tran.renderer.enabled = true;
      }
      animation.Play();
      animplayed = true;
    }
  }
}
