using UnityEngine;

public class explosion : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        // Starts hidden until a hit activates it.
        gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
