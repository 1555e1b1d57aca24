/*
 * Pickup giving invisibility and 1.5x speed. A second pickup while active only restarts the timer,
 * so speed doesn't stack: 500 stays at 750.
 */
using UnityEngine;

public class invisibleandspeed : MonoBehaviour {
void OnTriggerEnter(Collider other)
	{			
		if (other.tag == "Player")
			{
				if(!GameManager.isinvisibleandspeed)
				{
					GameManager.isinvisibleandspeed=true;			
					UserController._this.speed=UserController._this.speed*1.5f;					
					GameManager.invisibleandspeedstarttime=Time.time;
				}
				else
				{
					GameManager.invisibleandspeedstarttime=Time.time;
				}
				
				if(GameManager.invisibletimes==0)
				{
					GamePanel._this.ShowInvisibleAndSpeedText();
					GameManager.invisibletimes++;
				}
				
			Destroy (transform.parent.gameObject);
			}
	}
}
