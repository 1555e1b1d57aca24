/*
 * Pickup that starts double coins, recording the time and the player's z as its start. It shows
 * the hint only on the first pickup.
 */
using UnityEngine;

public class doublecoin : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{			
		if (other.tag == "Player")
			{
			GameManager.isdoublecoin=true;
			GameManager.doublecoinstarttime=Time.time;
			GameManager.doublecoinstartpos=GameObject.FindWithTag("Player").transform.position.z;
				
				if(GameManager.doublecointimes==0)
				{
					GamePanel._this.ShowDoubleCoinText();
					GameManager.doublecointimes++;
				}
				
			Destroy (transform.parent.gameObject);
			}
	}
}
