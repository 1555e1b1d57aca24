/*
 * Scroll counted into juanzhou on every player contact, later cashed in at doors. When running it
 * switches to cut and breaks after a delay; when jumping it breaks at once. Exiting disables the
 * collider so a scroll can't count twice.
 */
using UnityEngine;
using System.Collections;

public class juanzhou : MonoBehaviour {
	public GameObject sword;
	private Animation playeranim;
	private AudioSource cutmusic;
	
	void Start()
	{
		sword=GameObject.Find("Player").transform.FindChild("sword").gameObject;
		cutmusic=GameObject.FindWithTag("cutmusic").GetComponent<AudioSource>();
	}
	
	void OnTriggerEnter(Collider other)
		{			
		 if (other.tag == "Player")
			{
				if( GameManager.animstate==AnimState.run )
				{
					GameManager.animstate =AnimState.cut;
					StartCoroutine ("JuanzhouBreak");
				}
				// This is a separate check, but the run branch has already set cut, so a running
				// contact never also triggers this.
				if( GameManager.animstate==AnimState.jump )
				{
					cutmusic.Play();
					sword.SetActiveRecursively(true);
					Invoke("Daoguanggone",0.2f);
					animation.Play("break");					
				}				
				GameManager.juanzhou++;
			}
		}
	
	void Daoguanggone()
	{
		sword.SetActiveRecursively(false);
	}
	
	void OnTriggerExit(Collider other)
		{	
			// Only cut is reset, so a jump in progress is left alone.
			if(GameManager.animstate==AnimState.cut)
			{
				GameManager.animstate =AnimState.run;
			}
			collider.enabled=false;
		}
		
		
	IEnumerator JuanzhouBreak(){
		yield return new WaitForSeconds(0.25f);
		sword.SetActiveRecursively(true);
		animation.Play("break");
		cutmusic.Play();
		yield return new WaitForSeconds(0.2f);
		sword.SetActiveRecursively(false);
	}
}
