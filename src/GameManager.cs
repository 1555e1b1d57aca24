/*
 * Holds the run's state in static fields that other components read and write, loads saved counts,
 * upgrade levels and records from PlayerPrefs in Start, and advances the timed power-ups each
 * frame. Update returns early while paused or outside a run. Otherwise it walks the power-ups in a
 * fixed order, switching player materials, obstacle and pit-floor colliders and the magnet
 * particle effect, and then recomputes distance, score and play time. Warn and Revive are
 * coroutines started from Update, and Revive hands off to UserController.MoveUser and GamePanel.
 * UpdateDistance measures from the position that InitUserPos stores, and ResetStats clears the
 * per-run counters.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Player action states. UserController's Update switches on GameManager.animstate, and in idle and
/// die it skips forward and sideways movement.
/// </summary>
public enum AnimState{
	idle,run,jump,cut,die,
};

/// <summary>
/// Central run state shared through statics; every timed power-up follows one pattern: a flag, a
/// start time, a timeout check, and a one-shot counter (attractcoinended and the like) that runs
/// the cleanup once after the flag drops.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// When ispaused is true, or ingame is false, both this Update and UserController's Update
	/// return at once.
	/// </summary>
	public static bool ispaused;
	public static bool ingame; //控制是否游戏中
	
	/// <summary>
	/// Loaded from the saved "passed" key. UserController.Die takes a life only when this is true.
	/// </summary>
	public static bool ispassed;
	/// <summary>
	/// These counts are loaded from PlayerPrefs in Start, and this class does not otherwise use
	/// them.
	/// </summary>
	public static int attractcointimes;
	public static int invisibletimes;
	public static int doublecointimes;
	public static int revivetimes;
	public static int headstarttimes;
	/// <summary>
	/// This should hold the player's z when double coin starts; otherwise the first active frame
	/// adds the whole gap since the last stored value.
	/// </summary>
	public static float doublecoinstartpos;
	/// <summary>
	/// Reset to 0 by ResetStats, and added to the raw z distance before UpdateDistance divides by
	/// 20.
	/// </summary>
	float DoubleCoinDistance;
	
	public static AnimState animstate;
	public static int jumpstarted=0;
	public GameObject MagnetEffect;
	
	/// <summary>
	/// The magnet material's starting _TintColor, captured in Start so that attract coin can
	/// restore it after double coin tints it cyan.
	/// </summary>
	private Color origincolor;
	
	/// <summary>
	/// Set in Start; other classes reach this instance's methods through it.
	/// </summary>
	public static GameManager _this;
	public GameObject Player;
	/// <summary>
	/// Invisible uses invisiblematerial, or invisiblematerial1 for head start. Revive uses
	/// invisiblematerial2, and Visible always puts back visiblematerial.
	/// </summary>
	public Material invisiblematerial;
	public Material visiblematerial;
	public Material invisiblematerial1;
	public Material invisiblematerial2;
	public Material originmaterial;
	public GameObject smokeEmitter;
	
	/// <summary>
	/// Both default to 1 when nothing is saved.
	/// </summary>
	public static int headstartnum;
	public static int revivenum;
	
	//可激活道具
	public static bool isattractcoin = false;
	public static bool isinvisibleandspeed = false;
	public static bool isdoublecoin = false;
	public static bool issaved = false;
	public static bool isheadstart = false;
	public static bool isrevive = false;
	public static bool isenergy = false;
	//res反复过程中状态
	public static bool iswarning = false;
	
	//可激活道具开始时间
	public static float doublecoinstarttime;
	/// <summary>
	/// Compared with Time.time in Update. For example, attract coin with attractcoinrate 2 clears
	/// once more than 7 seconds have passed since its start time.
	/// </summary>
	public static float attractcoinstarttime;
	public static float invisibleandspeedstarttime;
	public static float savedstarttime;
	public static float headstartstarttime;
	public static float revivestarttime;
	public static float energystarttime;
	
	//结算信息
	public static int life;
	/// <summary>
	/// Rewritten every frame by UpdateScore as distance plus coin.
	/// </summary>
	public static int score=0;
	public static int distance=0;
	public static int juanzhou=0;
	public static int coin=0;
	public static int allcoin=0;
	
	/// <summary>
	/// Records loaded in Start; this class does not write them.
	/// </summary>
	public static int maxcoin = 0;
    public static int maxdistance = 0;
    public static int maxscore = 0;
	
	/// <summary>
	/// Set to 1 by ResetStats. Revertspeed derives the base speed from it.
	/// </summary>
	public static int lap;

	/// <summary>
	/// These counters are static ints that start at 0, so every cleanup block in Update runs once
	/// on the first in-game frame, even if no power-up was used.
	/// </summary>
	public static int attractcoinended;
	public static int doublecoinended;
	public static int invisibleandspeedended;
	public static int savedended;
	public static int headstartended;
	public static int reviveended;
	public static int energyended;

    // Use this for initialization
	void Start ()
	{
		// A missing "passed" key reads as 0, so ispassed defaults to false.
		if(PlayerPrefs.GetInt("passed", 0) == 0)
	       ispassed = false;
		else
			ispassed = true;
		
		doublecointimes = PlayerPrefs.GetInt("doublecointimes", 0);
		invisibletimes = PlayerPrefs.GetInt("invisibletimes", 0);
		attractcointimes = PlayerPrefs.GetInt("attractcointimes", 0);
		revivetimes = PlayerPrefs.GetInt("revivetimes", 0);
		headstarttimes = PlayerPrefs.GetInt("headstarttimes", 0);
		
		// Upgrade levels kept on ShopPanel. In Update, each level adds seconds to its power-up's
		// 5-second base duration.
		ShopPanel.attractcoinrate = PlayerPrefs.GetInt("attractcoinrate", 0);
		ShopPanel.doublecoinrate = PlayerPrefs.GetInt("doublecoinrate", 0);
		ShopPanel.invisibleandspeedrate = PlayerPrefs.GetInt("invisiblerate", 0);
		
		maxscore = PlayerPrefs.GetInt("maxscore", 0);
		maxcoin = PlayerPrefs.GetInt("maxcoin", 0);
		maxdistance = PlayerPrefs.GetInt("maxdistance", 0);
		
        // Read here before Update can change any tint, so this is the material's starting colour.
        origincolor = MagnetEffect.renderer.material.GetColor("_TintColor");

		// With no default argument, a missing key reads as 0.
		allcoin = PlayerPrefs.GetInt ("allcoin");
		
		headstartnum = PlayerPrefs.GetInt("headstartnum", 1);
		revivenum = PlayerPrefs.GetInt("revivenum", 1);

		// The player is found by tag and its transform is cached. UpdateDistance and the
		// double-coin step read playertrans every frame.
		_this = this;
		Player = GameObject.FindWithTag ("Player");
		playertrans = Player.transform;
	
	}

    // Update is called once per frame
	void Update ()
	{
		// Time.time keeps running while paused, so paused time still counts toward each power-up's
		// duration.
		if (ispaused)
			return;
		if(!ingame)
		return;
		
		// Runs only while emission is off. If double coin already turned emission on, its cyan
		// tint stays while attract coin runs.
		if (isattractcoin && !MagnetEffect.GetComponent<ParticleSystem> ().enableEmission)
        {
            MagnetEffect.GetComponent<ParticleSystem>().enableEmission = true;
            MagnetEffect.renderer.material.SetColor("_TintColor", origincolor);
        }


        // With attractcoinrate 0 the magnet lasts just over 5 seconds; with rate 3 it lasts just
        // over 8.
        if (isattractcoin && (Time.time - attractcoinstarttime) > (ShopPanel.attractcoinrate + 5))
		{
			isattractcoin = false;
			attractcoinended=0;
		}
		
		// The effect is turned off only when neither coin power-up is running, so ending one keeps
		// the other's effect. Resetting attractcoinended to 0 re-arms this step.
		if (!isattractcoin && !isdoublecoin && attractcoinended == 0)
        {
            MagnetEffect.GetComponent<ParticleSystem>().enableEmission = false;
            attractcoinended++;
        }
		
		
        if (isdoublecoin && !MagnetEffect.GetComponent<ParticleSystem> ().enableEmission)
        {
            MagnetEffect.GetComponent<ParticleSystem>().enableEmission = true;
            MagnetEffect.renderer.material.SetColor("_TintColor", Color.cyan);
        }
		
		if (isdoublecoin)
		{
			// Accumulates the distance run while double coin is active, over every pickup;
			// UpdateDistance adds it again, which counts that stretch twice.
			DoubleCoinDistance += playertrans.position.z - doublecoinstartpos;
			doublecoinstartpos = playertrans.position.z;
		}

		if (isdoublecoin && (Time.time - doublecoinstarttime) > (ShopPanel.doublecoinrate + 5))
		{
			isdoublecoin = false;
			doublecoinended=0;
		}
		
		if (!isdoublecoin && !isattractcoin && doublecoinended == 0)
        {
            MagnetEffect.GetComponent<ParticleSystem>().enableEmission = false;
            doublecoinended++;
        }
		
		// For the roughly 0.1 s that Warn holds iswarning true, the player switches to the visible
		// material, which makes it blink near the end of the effect.
		if (isinvisibleandspeed)
        {
			if(!iswarning)
            	Invisible();
			if(iswarning)
				Visible();
        }
		
		// Ends at rate + 5 seconds. From rate + 3 seconds onward, the warning step below starts
		// Warn.
		if (isinvisibleandspeed && (Time.time - invisibleandspeedstarttime) > (ShopPanel.invisibleandspeedrate + 5))
		{
			isinvisibleandspeed = false;
			iswarning = false;
			invisibleandspeedended=0;
		}
		
		// Restores the visible material, solid obstacle colliders and the lap-based speed.
		if (!isinvisibleandspeed && invisibleandspeedended == 0)
        {
        	Visible();
            Revertspeed();
            invisibleandspeedended++;
        }
		
		// A new Warn starts on every frame where iswarning is false, so several overlap and
		// iswarning keeps toggling through the last 2 seconds.
		if(isinvisibleandspeed && (Time.time - invisibleandspeedstarttime) > (ShopPanel.invisibleandspeedrate + 3) && !iswarning)
		{
			StartCoroutine("Warn");
		}
		
		// Saved keeps pit floors solid and visible for 3 seconds, with warning blinks after 1
		// second.
		if (issaved)
        {
			if(!iswarning)
            	Invisible();
			if(iswarning)
				Visible();
			ShowKengFloor();
        }
		
		if (issaved && (Time.time - savedstarttime) > 3)
		{
			issaved = false;
			iswarning = false;
			savedended = 0;
		}
		
		if(issaved && (Time.time - savedstarttime) > 1 && !iswarning)
		{
			StartCoroutine("Warn");
		}
		
		
		// Leaves the player invisible if invisible-and-speed is still running, so that power-up
		// keeps its look.
		if (!issaved && savedended == 0)
        {
        	if(!isinvisibleandspeed)
        	Visible();
			HideKengFloor();
            savedended++;
        }
		
		// Head start lasts 8 seconds with warning blinks from 6, and its cleanup also calls
		// Revertspeed.
		if (isheadstart)
        {
			if(!iswarning)
            	Invisible();
			if(iswarning)
				Visible();
			ShowKengFloor();
        }
		
		if (isheadstart && (Time.time - headstartstarttime) > 8)
		{
			isheadstart = false;
			iswarning = false;
			headstartended=0;
		}
		
		if(isheadstart && (Time.time - headstartstarttime) > 6 && !iswarning)
		{
			StartCoroutine("Warn");
		}
		
		
		if (!isheadstart && headstartended == 0)
        {
        	Visible();
			HideKengFloor();
			Revertspeed();
            headstartended++;
        }
		
		// The revive material is reapplied every frame, overriding whatever Invisible or Visible
		// set earlier in the same frame.
		if (isrevive)
        {
			SkinnedMeshRenderer[] mesh = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer me in mesh)
            {
                me.material = invisiblematerial2;
            }
        }
		
		// Revive lasts 15 seconds.
		if (isrevive && (Time.time - revivestarttime) > 15)
		{
			isrevive = false;
			reviveended = 0;
		}
		
		// UserController resets reviveended to 0 on a death during revive or with lives left. This
		// block then sees animstate die and starts the Revive coroutine.
		if (!isrevive && reviveended == 0)
        {
         	SkinnedMeshRenderer[] mesh = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer me in mesh)
            {
                me.material = visiblematerial;
            }
			if(animstate == AnimState.die)
			StartCoroutine("Revive");
            reviveended++;
        }
		
		// Energy lasts 5 seconds, with warning blinks from 3.
		if (isenergy)
        {
			if(!iswarning)
            	Invisible();
			if(iswarning)
				Visible();
        }
		
		if (isenergy && (Time.time - energystarttime) > 5)
		{
			isenergy = false;
			iswarning = false;
			energyended = 0;
		}
		
		if(isenergy && (Time.time - energystarttime) > 3 && !iswarning)
		{
			StartCoroutine("Warn");
		}
		
		
		if (!isenergy && energyended == 0)
        {
        	Visible();
            energyended++;
        }
		
		// Distance is updated before score because UpdateScore reads distance.
		UpdateDistance();
		UpdateScore();
		UpdatePlayTime();
	}
	
	/// <summary>
	/// After a 0.1 s delay, sets iswarning for about 0.1 s. During that window the invisibility
	/// steps call Visible instead of Invisible, and Visible leaves obstacle colliders as triggers.
	/// </summary>
	IEnumerator Warn()
	{
		yield return new WaitForSeconds(0.1f);
		iswarning = true;
		yield return new WaitForSeconds(0.1f);
		iswarning = false;
	}
	
	/// <summary>
	/// Disables the energy button's collider and hides the GamePanel buttons. After one second it
	/// places the player at the current map piece's start and calls GamePanel's Show321.
	/// </summary>
	IEnumerator Revive()
	{
		if(GamePanel._this != null)
		{
				GamePanel._this.button_energy.collider.enabled = false;
			foreach(GameObject button in GamePanel._this.buttons)
			{
				button.SetActiveRecursively(false);
			}
		}
		
		yield return new WaitForSeconds(1);
		UserController._this.MoveUser();
		if(GamePanel._this != null)
			GamePanel._this.Show321();
	}

    /// <summary>
    /// Obstacles tagged zhangai become triggers, so the player passes through them. Head start gets
    /// invisiblematerial1 only when none of the other three power-ups is on.
    /// </summary>
    void Invisible()
    {
        if (isinvisibleandspeed || issaved || isenergy)
        {
            SkinnedMeshRenderer[] mesh = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer me in mesh)
            {
                me.material = invisiblematerial;
            }
        }
		else if(isheadstart)
		{
			SkinnedMeshRenderer[] mesh = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer me in mesh)
            {
                me.material = invisiblematerial1;
            }
		}
        else
        {
            SkinnedMeshRenderer[] mesh = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer me in mesh)
            {
                me.material = invisiblematerial;
            }
        }
		GameObject[] zhangai=GameObject.FindGameObjectsWithTag("zhangai");
		foreach (GameObject zhangais in zhangai)
		{
			zhangais.collider.isTrigger = true;
		}
		
    }
	
	/// <summary>
	/// Obstacle colliders stay triggers while iswarning is set, so a warning blink does not make
	/// obstacles solid.
	/// </summary>
	void Visible()
	{
		SkinnedMeshRenderer[] mesh = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer me in mesh)
            {
                me.material = visiblematerial;
            }
		if(!iswarning)
		{
			GameObject[] zhangai=GameObject.FindGameObjectsWithTag("zhangai");
			foreach (GameObject zhangais in zhangai)
			{
				zhangais.collider.isTrigger = false;
			}
		}
	}
	
	/// <summary>
	/// Pit floors tagged kengfloor become solid and visible, and HideKengFloor reverses both.
	/// Pieces spawned later pick up the state in kengfloor's Start.
	/// </summary>
	void ShowKengFloor()
	{
		GameObject[] kengfloor=GameObject.FindGameObjectsWithTag("kengfloor");
		foreach (GameObject kengfloors in kengfloor)
		{
			kengfloors.collider.isTrigger = false;
			kengfloors.renderer.enabled = true;
			
		}
	}
	
	void HideKengFloor()
	{
		GameObject[] kengfloor=GameObject.FindGameObjectsWithTag("kengfloor");
		foreach (GameObject kengfloors in kengfloor)
		{
			kengfloors.collider.isTrigger = true;
			kengfloors.renderer.enabled = false;
		}
	}

	Transform playertrans;
	private Vector3 initpos;
	/// <summary>
	/// Stores the reset position as initpos, the origin that UpdateDistance measures z from.
	/// </summary>
	public void InitUserPos()
	{
		
		playertrans.position = new Vector3(0, -90, -145); 
		initpos = playertrans.position; //用户初始位置
	}
	
	/// <summary>
	/// Resets the map to its zhulin starting state with a piece count of 0, and sets the player
	/// speed to 400.
	/// </summary>
	public void InitMap()
	{
		map._this.curmaptype = Maptype.zhulin;
		map._this.isinit = true;
		map._this.isguodu = false;
		map._this.mapcount = 0;
		
		UserController._this.speed = 400;
	}
	
	public static float gamestarttime; //游戏开始时间
	public static float playtime; //游戏时间
	public static float pausedtime; //暂停总时间
	
	/// <summary>
	/// Lives come from the selected character: 1 for none, 2 for the three listed boy types and 3
	/// for the two girl types. Any other type leaves life at its previous value.
	/// </summary>
	public void ResetStats()
	{
		lap = 1;
		
		score = 0;
		distance = 0;
		juanzhou = 0;
		coin = 0;
		DoubleCoinDistance = 0;

		if(CharacterManager.selectedcharacter == CharacterType.none)
		{
			life = 1;
		}
		else if(CharacterManager.selectedcharacter == CharacterType.boy12 || CharacterManager.selectedcharacter == CharacterType.boy21 || CharacterManager.selectedcharacter == CharacterType.boy22)
		{
			life = 2;
		}
		else if(CharacterManager.selectedcharacter == CharacterType.girl1 || CharacterManager.selectedcharacter == CharacterType.girl2)
		{
			life = 3;
		}
		
		
	}
	
	void UpdateDistance()
	{
		// The sum is cast to int before dividing, so integer division truncates. For example, 250
		// units run with no double coin gives 250 / 20 = 12.
		distance = (int)(playertrans.position.z - initpos.z + DoubleCoinDistance) / 20;
	}
	
	void UpdateScore()
	{
		score = distance + coin;
	}
	
	void UpdatePlayTime()
	{
		playtime = Time.time - gamestarttime;
	}

	/// <summary>
	/// Lap 1 gives 400 and lap 8 gives 750, so speed rises by 50 per lap; every later lap stays at
	/// 750.
	/// </summary>
	void Revertspeed()
	{
		if(lap <= 8)
		{
		    UserController._this.speed = 350 + (lap) * 50;
		}
		else //8圈之后全程速度一致
		{
		    UserController._this.speed = 750;
		}
	}
}
