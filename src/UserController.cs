/*
 * Drives the player's CharacterController from GameManager's shared state. Each frame it picks an
 * animation and behaviour from GameManager.animstate, moves sideways and forward unless idle or
 * dead, and pushes downward when airborne outside a jump. A death is detected when forward
 * velocity falls below half the speed. Die then arms a one-time handler that clears the coin and
 * invisibility power-ups and either ends the run through GamePanel or lets GameManager start a
 * revive. GameManager's Revive calls MoveUser to place the player at the current map piece's
 * start.
 */
using UnityEngine;
using System.Collections;

public class UserController : MonoBehaviour {
	
    public CharacterController ctrol;  
    public Animation anim;
	
    public float speed; 
    public float turnspeed; 
	public float initspeed;
	public float jumpspeed;
	public float downspeed;
	public float accelerate;
	
	public static UserController _this;
	
	private int diehandled;
	
	public GameObject bomb;
	public GameObject ColliderHit;
	
	// Use this for initialization
	void Start () {       
		_this = this;
		ctrol = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameManager.ingame == false)
			return;
			
		if(GameManager.ispaused == true)
			return;
		
		switch(GameManager.animstate)
		{
		    case AnimState.idle: 
		        anim.CrossFade("Idle"); 
		        break;
		    case AnimState.run:
		        Run();
		        break;
		    case AnimState.jump:  
		        anim.CrossFade("Jump");
				// GameManager.jumpstarted is a one-shot flag: the jump speed is reset only at the start
				// of a jump, and jumpstarted must be cleared before the next jump.
				if(GameManager.jumpstarted == 0)
				{
					jumpspeed = initspeed;
					GameManager.jumpstarted++;
				}
				Jump();    
		        break;
		    case AnimState.cut: 
		        // One cut clip is picked as the cut begins and plays on while the state lasts.
		        if(!anim.IsPlaying("Cut1") && !anim.IsPlaying("Cut2"))
		            anim.CrossFade("Cut" + Random.Range(1, 3).ToString()); 
		        break;
		    case AnimState.die:
		        // The death handling runs only once; Die resets diehandled to 0 to arm it.
		        if (diehandled == 0)
		        {
		            anim.CrossFade("Die");
		            diehandled++;
					
		            GameManager.isattractcoin = false;
		            GameManager.attractcoinended = 0;
					
		            GameManager.isdoublecoin = false;
		            GameManager.doublecoinended = 0;
		            
		            GameManager.isinvisibleandspeed = false;
		            GameManager.invisibleandspeedended = 0;
					
					if(GameManager.isrevive)
					{
						GameManager.isrevive = false;
						GameManager.reviveended = 0;
					}
					else if(GameManager.life == 0)
					{
						GamePanel._this.AfterDie();
					}
					else
					{
						GameManager.reviveended = 0;
					}
		        }
		        break;
		}
		
		if (GameManager.animstate != AnimState.idle && GameManager.animstate != AnimState.die) 
		{
		    MoveAround();
		    MoveForward();
		}
		
		// Any frame where actual forward velocity drops below half the set speed counts as a
		// collision death; at speed 400, that means under 200 units per second.
		if (ctrol.velocity.z < speed / 2.0f && GameManager.animstate != AnimState.idle && GameManager.animstate != AnimState.die)
		{
		    Die();
		}
		
		// Falling uses a constant downspeed rather than an acceleration.
		if (ctrol.isGrounded == false && GameManager.animstate != AnimState.jump && GameManager.animstate != AnimState.idle && GameManager.animstate != AnimState.die)
		    MoveDown();
	}
		
	void MoveAround()
	{
	    // Tilt and keyboard input are applied as separate Move calls, and neither is scaled by
	    // deltaTime.
	    ctrol.Move(Vector3.right * turnspeed * Input.acceleration.x);
		ctrol.Move(Vector3.right * turnspeed * Input.GetAxis("Horizontal"));
	}
	
	void MoveForward()
	{		
		ctrol.Move(Vector3.forward * speed * Time.deltaTime);
	}
	
	void Die()
	{
		// A life is taken only when no revive is running and GameManager.ispassed is true.
		GameManager.animstate = AnimState.die;
		
		diehandled = 0;
		if(!GameManager.isrevive)
		{
			if(GameManager.ispassed)
				GameManager.life--;
		}
    }  
	
	public void Run()
	{	
		anim.CrossFade("Run");
		// Girl characters run the clip at 1.5x and all others at 2x. The check uses the name of
		// the Animation component's object.
		if(anim.name == "girl1" || anim.name == "girl2")
			anim["Run"].speed = 1.5f;
		else
	   		anim["Run"].speed = 2f;
	    
	}
	
	void Jump()
	{
		// Worked example: with v 100, a 200 and t 0.02, the player rises 2 - 0.04 = 1.96 units and
		// v drops to 96.
		ctrol.Move(Vector3.up * (jumpspeed * Time.deltaTime - 0.5f * accelerate * Mathf.Pow(Time.deltaTime, 2))); // s = v * ts - 1/2 * a * (ts ^ 2)
		jumpspeed -= accelerate * Time.deltaTime;
		if (ctrol.isGrounded == true)
		    GameManager.animstate = AnimState.run;
	}
	void MoveDown()
	{
		ctrol.Move(Vector3.down * downspeed * Time.deltaTime);
	}
	
	public void MoveUser() //复活移动座位置
	{
		// Respawn offsets depend on the map piece's tag. muqiao_keng starts from leftstart, 67 to
		// the right and 200 ahead; shuimian pieces start from shui/start, 50 ahead; all others
		// start from start, 115 ahead. Every case places the player 3 units up.
		if(map.curmap.tag == "muqiao_keng")
		{
			Vector3 pos = map.curmap.transform.FindChild("leftstart").position;
			transform.position = new Vector3(pos.x + 67, pos.y + 3, pos.z + 200);
		}
		else if (map.curmap.tag == "shuimian_roof" || map.curmap.tag == "shuimian_floor")
		{
			Vector3 pos = map.curmap.transform.FindChild("shui").FindChild("start").position;
			transform.position = new Vector3(pos.x, pos.y + 3, pos.z + 50);
		}
		else
		{
			Vector3 pos = map.curmap.transform.FindChild("start").position;
			transform.position = new Vector3(pos.x, pos.y + 3, pos.z + 115);
		}

		anim.CrossFade("Run");

		// StopAnim halts all animation 0.05 s after this crossfade begins.
		StartCoroutine("StopAnim");
	}
	
	IEnumerator StopAnim()
	{
		yield return new WaitForSeconds(0.05f);
		anim.Stop();
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)  
    {  

        // Hitting an object named bucket fires its explosion emitter, and the coroutine destroys
        // the bucket 0.3 s later.
        if (hit.gameObject.name == "bucket") {
            ColliderHit = hit.gameObject;
            ColliderHit.transform.FindChild("explosion").GetComponentInChildren<ParticleEmitter>().emit = true;
            StartCoroutine("DestroyBucket", ColliderHit);
        }

    }

    IEnumerator DestroyBucket(GameObject bucket)  
    {  

        yield return new WaitForSeconds(0.3f);//爆炸特效0.3秒时间完成之后销毁桶        
        Destroy(bucket);

    }  
}
