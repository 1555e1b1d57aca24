using UnityEngine;

public class bucket : MonoBehaviour {

	
	public GameObject bomb ;// Use this for initialization
	void Start () {
	
		// A child named "NcSpriteAnimation Default" must exist, or .gameObject throws on null.
		bomb = transform.FindChild("NcSpriteAnimation Default").gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Only hits on an object named exactly "bucket" show the burst, and looping is turned off so
	/// it plays once.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.gameObject.name == "bucket")
		{
			Debug.Log("afa");
			bomb.renderer.enabled =true ;
			bomb.GetComponent<NcSpriteAnimation>().m_bLoop = false;
		}
	}

}
