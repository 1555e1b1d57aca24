/*
 * Starts each copy's muchui_xuanzhuan animation at a random point between 0 and 20.
 */
using UnityEngine;

public class muchui : MonoBehaviour {
  public Transform Player;
  void Start() {
    Player = GameObject.FindWithTag("Player").transform;
    animation["muchui_xuanzhuan"].time = Random.Range(0f, 20f);
  }
}
