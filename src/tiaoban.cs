using UnityEngine;

public class tiaoban : MonoBehaviour {
	private AudioSource jumpmusic;
	// Use this for initialization
	void Start () {
		jumpmusic=GameObject.FindWithTag("jumpmusic").audio;
	}

	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerEnter(Collider other)
	{			
		if (other.tag == "Player")
			{
			jumpmusic.Play();
				GameManager.animstate=AnimState.jump;
				// Take-off sets the jump state, which lets scrolls and doors be cut mid-air.
				GameManager.jumpstarted=0;//当玩家位置触碰到跳板的时候，表示玩家开始“跳跃”
			}
	}
}
