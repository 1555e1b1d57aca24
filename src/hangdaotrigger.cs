/*
 * Each instance sits on a hangdao map piece and recycles that piece while the map type is hangdao.
 * When the player enters, it destroys the piece's earlier spawns and moves the piece to the end of
 * the one it follows. It then spawns zhangai or gunshi sets, with juanzhou and props, by random
 * rolls. Entering the last piece advances mapcount, and once mapcount exceeds hangdaomax,
 * map.guodu is called. While map.isguodu is set, LateUpdate respawns obstacles every frame on each
 * piece.
 */
using UnityEngine;

public class hangdaotrigger : MonoBehaviour {
	
	GameObject map;
	public Transform Parent;
	public map mapinstance;
	
	// Use this for initialization
	void Start () {
		map = GameObject.FindWithTag("map");
		Parent = transform.parent;
		mapinstance = map.GetComponent<map>();
	}
	
	//播放完航道过场特效后删除当前航道出发点地图并且重新生成地图删除之后调用过度方法
	void LateUpdate()
	{
		// During a transition every lane piece refreshes, and the last piece ends the transition a
		// frame later.
		if(mapinstance.isguodu)
		{
			if(mapinstance.curmaptype == Maptype.hangdao)
			{
				destroyobj();
				showzhangai();
				if(Parent == mapinstance.hangdaoobj[mapinstance.hangdaoobj.Length - 1])
				{
					mapinstance.StartCoroutine("endrefresh");
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(mapinstance.curmaptype != Maptype.hangdao)
				return;
				
			destroyobj();
			UpdateMap();
			showhangdaozhangai();
			if(Parent == mapinstance.hangdaoobj[mapinstance.hangdaoobj.Length - 1])
			{
				// mapcount advances only when the last piece in hangdaoobj is entered.
				mapinstance.mapcount++;
			}
			if(mapinstance.mapcount > mapinstance.hangdaomax)
			{
				mapinstance.guodu();
			}			
		}
		
	}
	
	public Transform zhangai;
	public Transform gunshi;
	public Transform juanzhou;
	public Transform prop;
	public Transform reddoor;
	
	void destroyobj()//销毁各种
	{
		if(this.zhangai != null)
		{
			Destroy(this.zhangai.gameObject);
		}
		if(gunshi != null)
		{
			Destroy(gunshi.gameObject);
		}
		if(this.juanzhou != null)
		{
			Destroy(this.juanzhou.gameObject);
		}
		if(prop != null)
		{
			Destroy(prop.gameObject);
		}
		if(reddoor != null)
		{
			Destroy(reddoor.gameObject);
		}
	}
	
	void UpdateMap()
	{		
		if(mapinstance.mapcount < mapinstance.hangdaomax)
		{
			// Shifts the whole piece so its start child lands on maptofollow's end child. For
			// example, with end at z 1000 and start 50 behind the parent origin, the parent moves
			// to z 1050.
			Parent.position = mapinstance.maptofollow.FindChild("end").position + Parent.position - Parent.FindChild("start").position;
		
			mapinstance.maptofollow = Parent;
			// When mapcount is 1 and the first lane piece is moved, every muqiao piece is
			// deactivated.
			if(mapinstance.mapcount == 1 && Parent == mapinstance.hangdaoobj[0])
			{
				for(int i = 0; i < mapinstance.muqiaoobj.Length; i++)
				{
					mapinstance.muqiaoobj[i].gameObject.SetActiveRecursively(false);
				}
			}
		}
		else if(mapinstance.mapcount == mapinstance.hangdaomax && Parent == mapinstance.hangdaoobj[0])
		{
			// At mapcount equal to hangdaomax, only the first piece moves; it gets the third
			// gunshi set plus a red door at a fixed local offset.
			Parent.position = mapinstance.maptofollow.FindChild("end").position + Parent.position - Parent.FindChild("start").position;
		
			mapinstance.maptofollow = Parent;
			showgunshi();
			reddoor = (Transform)Instantiate(mapinstance.door);
			reddoor.parent = Parent;
			reddoor.localPosition = new Vector3(4.652884f, -449.8f, -861.2f);
 	
		}
		
	}
	
	void showhangdaozhangai()
	{
		if(mapinstance.mapcount < mapinstance.hangdaomax)
		{
			// Even counts spawn zhangai and odd counts spawn gunshi. Nothing spawns once mapcount
			// reaches hangdaomax.
			if(mapinstance.mapcount % 2 == 0)
			{
				showzhangai();
			}
			else if(mapinstance.mapcount % 2 == 1)
			{
				showgunshi();
			}
		}
	}
	
	void showzhangai()
	{
		this.zhangai = (Transform)Instantiate (mapinstance.hangdaozhangai);
		this.zhangai.parent = Parent;
		this.zhangai.localPosition = new Vector3 (0, 5.340576e-05f, 0.3204346f);

		// Integer Random.Range excludes its upper bound, so a zhangai piece gets juanzhou 1 time
		// in 3 and a prop 1 time in 6.
		if (Random.Range(0, 3) == 0)
		{
		    Vector3 juanzhouPos0 = new Vector3 (17.54388f, -130.3242f, -263.8715f);
		    Vector3 juanzhouPos1 = new Vector3 (-11.87323f, -127.9045f, -264.6149f);

		    showjuanzhou(juanzhouPos0, juanzhouPos1);
		}
		
		if (Random.Range(0, 6) == 0)
		{
		    Vector3 propPos = new Vector3 (0, -84.75382f, 842.8695f);
			showprop (propPos);
		}
	}
	
	void showgunshi()
	{
		// Sets 0 and 1 are chosen at random before the limit, and set 2 is forced at the limit.
		// Set 2 gets no juanzhou or prop.
		int gunshinum = 0;
	    if (mapinstance.mapcount < mapinstance.hangdaomax)
		{
		    gunshinum = Random.Range(0, 2);
		}
	    else if (mapinstance.mapcount == mapinstance.hangdaomax)
		{
		    gunshinum = 2;
		}
			
		gunshi = (Transform)Instantiate(mapinstance.gunshiarr[gunshinum]);
		gunshi.parent = Parent;
        gunshi.localPosition = Vector3.zero;
			
		if (gunshinum == 0)
		{
		    if (Random.Range(0, 4) == 0)
		    {
		        Vector3 juanzhouPos0 = new Vector3 (17.54388f, -130.3242f, -617.5791f);
		        Vector3 juanzhouPos1 = new Vector3 (-11.87323f, -127.9045f, -618.3225f);

		        showjuanzhou(juanzhouPos0, juanzhouPos1);
		    }
			
		    if (Random.Range(0, 6) == 0)
		    {
		        Vector3 propPos = new Vector3 (-48.42828f, -84.75382f, 127.0166f);
				showprop (propPos);
			}
		}
		else if (gunshinum == 1)
		{
		    if (Random.Range(0, 3) == 0)
		    {
		        Vector3 juanzhouPos0 = new Vector3 (-16.92896f, -130.3242f, -590.3331f);
		        Vector3 juanzhouPos1 = new Vector3 (-46.34607f, -127.9045f, -591.0765f);

		        showjuanzhou(juanzhouPos0, juanzhouPos1);
		    }
		    if (Random.Range(0, 4) == 0)
		    {
		        Vector3 propPos = new Vector3(44.55402f, -84.75382f, 438.6228f);
				showprop (propPos);
		    }
		}
	}
	
	void showjuanzhou(Vector3 juanzhouPos0, Vector3 juanzhouPos1)
	{
		// Picks one of two juanzhou prefabs, and each has its own position.
		int juanzhounum = Random.Range(0, 2);
		this.juanzhou = (Transform)Instantiate (mapinstance.juanzhouarr[juanzhounum]);
		this.juanzhou.parent = Parent;            
		if(juanzhounum == 0)
		{
			this.juanzhou.localPosition = juanzhouPos0;          
		}
		else if(juanzhounum == 1)
		{
			this.juanzhou.localPosition = juanzhouPos1;       
		}
	}
	
	void showprop(Vector3 propPos)
	{
		// Picks one of the first three props at random. Each spawn field keeps only the latest
		// instance, which destroyobj removes on the next entry.
		this.prop = (Transform)Instantiate(mapinstance.proparr[Random.Range(0, 3)]);
		this.prop.parent = Parent;            
		this.prop.localPosition = propPos;
	}
}
