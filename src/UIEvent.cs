/*
 * Draws Exit and Resume buttons with immediate-mode GUI. Exit quits the application, and Resume
 * moves the player, looked up by tag every frame, 200 units forward along z.
 */
using UnityEngine;

public class UIEvent : MonoBehaviour
{
	GameObject Player;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Player = GameObject.FindWithTag("Player");
	}
	
	void OnGUI()
    {
        if (GUI.Button(new Rect(350, 350, 100, 100), "Exit"))
        {
            Application.Quit();
        }
        if (GUI.Button(new Rect(200, 350, 100, 100), "Resume"))
        {
			Vector3 vector = Player.transform.position;
			Player.transform.position = new Vector3(vector.x, vector.y, vector.z + 200);
        }
    }
}
