using UnityEngine;

public class kengfloor : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Pieces spawned during a save or headstart appear already solid.
		if(GameManager.issaved || GameManager.isheadstart)
		{
			collider.isTrigger = false;
			renderer.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
