/*
 * Restarts the UI character's jump from frame zero and then queues idle when the stats show, and
 * disables the bgcollider-tagged collider when the game name shows.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour {

	Collider bgcollider;
	// Use this for initialization
	void Start () {
	
		bgcollider = GameObject.FindWithTag("bgcollider").collider;
	}
	
	void OnStatsShow()
	{
		animation.gameObject.transform.localPosition = Vector3.zero;
		animation["UIJump"].time = 0;
		animation.Sample();
		animation.Play("UIJump");
		animation.CrossFadeQueued("UIIdle");
		
	}
	
	void OnGamenameShow()
	{
		bgcollider.enabled = false;
	}
}
