/*
 * Turns a ripple particle effect on when the player enters this trigger and off when it leaves;
 * the player and the effect are both found by tag in Start. On the shuimian map type, emission
 * stops on exit only if the player's CharacterController is airborne, so ripples continue while
 * the player runs on along the surface.
 */
using UnityEngine;

public class Ripple : MonoBehaviour
{
    public GameObject ripple;
    public GameObject player;
	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag("Player");
		ripple = GameObject.FindWithTag("ripple");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !ripple.GetComponent<ParticleSystem>().enableEmission)
        {
			ripple.GetComponent<ParticleSystem>().enableEmission = true;
        }
	}
	
	void OnTriggerExit(Collider other)
	{
	    if (other.tag == "Player")
        {
		  if(map._this.curmaptype == Maptype.shuimian)
		  {
		  	if (!player.GetComponent<CharacterController> ().isGrounded)
              {
                  ripple.GetComponent<ParticleSystem>().enableEmission = false;
              }
		  }
		  else
		  {
			  ripple.GetComponent<ParticleSystem>().enableEmission = false;
		  }
        }
	}
}
