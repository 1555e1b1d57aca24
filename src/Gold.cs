/*
 * Coin that plays its animation when within 1000 units ahead of the player. During attract mode it
 * is pulled toward the player. On pickup it adds 1 coin, or 2 with double coins, and plays a chime
 * whose pitch climbs for quick pickups.
 */
using UnityEngine;

public class Gold : MonoBehaviour {
	public  AudioSource goldmusic;
	public Transform Player;
	
	/// <summary>
	/// Static, so all coins share it. Pickups under 0.3s apart raise the pitch 0.05 each, so the
	/// third quick coin plays at 1.10.
	/// </summary>
	private static float endtime = 0f;
	private float distance=0;
	private bool toattract=false;

	// Use this for initialization
	void Start () {
		goldmusic=GameObject.FindWithTag("goldmusic").GetComponent<AudioSource>();
		Player=GameObject.FindWithTag("Player").transform;
		toattract=false;
	}
	
	// Update is called once per frame
	void Update () {
		distance=transform.parent.position.z-Player.position.z;
		if(distance<1000){
			transform.animation.Play();
		}
		
		if(GameManager.isattractcoin && !toattract && distance<300 && distance>0){//是否处于吸金币状态
			// Once set, the pull continues even after attract mode ends.
			toattract=true;
		}
		if(toattract){//是否靠近玩家
				transform.parent.position=Vector3.Slerp(transform.parent.position,Player.position,0.4f);//调整transform.position(当前位置)和位置Player.position向量; //当自动吸金币时让金币位置不断接近玩家
		}
	}
	
	void OnTriggerEnter(Collider other)
		{			
		 if (other.tag == "Player")
			{
			if(!GameManager.isdoublecoin){
				GameManager.coin ++;
				GameManager.allcoin++;
			}
			else{
				GameManager.coin+=2;
				GameManager.allcoin+=2;
			}
				
			if(Time.time-endtime>0.3f)
			{
				goldmusic.pitch=1;
				goldmusic.PlayOneShot(goldmusic.clip);
				endtime=Time.time;
			}
			else
			{
				goldmusic.pitch+=0.05f;
				goldmusic.PlayOneShot(goldmusic.clip);
				endtime=Time.time;
			}
			// Destroys the parent, removing the whole coin.
			Destroy (transform.parent.gameObject);
			}
		}
}
