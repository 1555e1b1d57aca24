/*
 * Pickup that turns on coin attraction and records its start time. It shows the explanation only
 * on the first pickup.
 */
using UnityEngine;

public class attractcoin : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{			
		if (other.tag == "Player")
			{
			GameManager.isattractcoin=true;
			GameManager.attractcoinstarttime=Time.time;
			
				if(GameManager.attractcointimes==0)
				{
					GamePanel._this.ShowAutoCoinText();//吸金币说明
					GameManager.attractcointimes++;
				}
			
			Destroy (transform.parent.gameObject);
			}
	}
}
