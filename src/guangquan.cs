/*
 * Ring that drains an eighth of the energy bar, so eight rings empty it. If the bar empties before
 * passing, it pauses and shows the training arrow.
 */
using UnityEngine;

public class guangquan : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{			
		if (other.tag == "Player")
			{
				animation.Play();
				if(GamePanel._this.filled_energy.fillAmount!=0)
				GamePanel._this.filled_energy.fillAmount-=0.125f;
			collider.enabled=false;
			if(GamePanel._this.filled_energy.fillAmount==0 && !GameManager.ispassed)
				{
					GamePanel._this.trainingarrow.SetActiveRecursively(true);
					GameManager.ispaused=true;
					UserController._this.anim.Stop();	
				}
			}
	}
}
