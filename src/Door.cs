/*
 * Breakable door on the track, which Start finds its sword, sound and smoke from, so
 * GamePanel._this must exist first. Entering while running switches to cut and runs DoorBreak;
 * jumping runs it without changing state. On exit the state returns to run, and doors under a
 * shuimian_floor parent count a lap, cash in scrolls and raise speed.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {
	public GameObject sword;
	private AudioSource cutmusic;
	public GameObject smokeEmitter;
	
	void Start()
	{
		sword=GameObject.Find("Player").transform.FindChild("sword").gameObject;
		cutmusic=GameObject.FindWithTag("cutmusic").GetComponent<AudioSource>();
		smokeEmitter = GamePanel._this.smokeEmitter;
	}
	
	void OnTriggerEnter(Collider other)//开门碰触的函数
		{			
		 if (other.tag == "Player")
			{
				if( GameManager.animstate==AnimState.run )
				{
					GameManager.animstate =AnimState.cut;
					StartCoroutine("DoorBreak");	
				}
				else if( GameManager.animstate==AnimState.jump )
				{
					StartCoroutine("DoorBreak");	
				}
			}
		}
		
		
		void Showsmoke()
		{
			smokeEmitter.GetComponent<ParticleSystem>().enableEmission=true;//启动粒子
			smokeEmitter.GetComponent<ParticleSystem>().Emit(80);//激发粒子
			// Turns looping off so the 80-particle burst plays once.
			smokeEmitter.GetComponent<ParticleSystem>().loop= false;
		}
		
		void OnTriggerExit(Collider other)//开门碰触的函数
		{	
			if (other.tag == "Player")
				{
					GameManager.animstate =AnimState.run;
				}
			if(transform.parent.tag=="shuimian_floor")
			{
				GameManager.lap++;
				// Each scroll is worth 10 coins; for example, 3 scrolls add 30 and the counter
				// resets.
				GameManager.coin+= GameManager.juanzhou*10;
				GameManager.allcoin+= GameManager.juanzhou*10;
				GameManager.juanzhou=0;
				
				// The speed bump is skipped during the boost, and the cap is checked before
				// adding, so 720 becomes 770.
				if(!GameManager.isinvisibleandspeed&&UserController._this.speed<750f)
				{UserController._this.speed=UserController._this.speed+50;}
						
							
				GamePanel._this.ShowNewLap();
			}	

	
		}
	
		IEnumerator DoorBreak(){
			// The effects start a quarter second after contact.
			yield return new WaitForSeconds(0.25f);
			sword.SetActiveRecursively(true);
			animation.CrossFade("Break");
			
			Showsmoke();
			cutmusic.Play();
			yield return new WaitForSeconds(0.25f);
			sword.SetActiveRecursively(false);
		}
}
