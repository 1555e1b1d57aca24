/*
 * Handles the trigger for one segment of the zhulin map. Each instance sits under a segment
 * (Parent) from map.zhulinobj and keeps references to the objects it spawned there. When the
 * player enters, the segment destroys those objects, moves itself to join after
 * mapinstance.maptofollow, and repopulates with bamboo or zhujian plus guangquan. zhulin_keng
 * segments advance mapcount, and passing zhulinmax calls map.guodu. LateUpdate repopulates the
 * segments while the map is initialising or in a guodu into zhulin, and propindex, shared by all
 * instances, picks the single segment that receives a prop.
 */
using UnityEngine;
using System.Collections;

public class zhulintrigger : MonoBehaviour
{
	
	private GameObject map;
	
		public Transform bamboo;
	public Transform zhujian;
	public Transform juanzhou;
	public Transform guangquan;
	public Transform prop;
	public Transform door;
	
	public map mapinstance;
	private AudioSource zhujianmusic;
	public Transform Parent;
	public Transform reddoor;
	/// <summary>
	/// Picked from 0–3 (integer Random.Range excludes the maximum) when the player enters
	/// zhulinobj[0]. showprop spawns only on zhulinobj[propindex].
	/// </summary>
	public static int propindex;
	
	void Start()
	{
		zhujianmusic=GameObject.FindWithTag("zhujianmusic").audio; 
		
		Parent=transform.parent;
		
		map=GameObject.FindWithTag("map");
		
		mapinstance=map.GetComponent<map>();
	}
	
	/// <summary>
	/// During init or a transition into the forest map, every segment clears and repopulates itself
	/// once; the last segment in zhulinobj has the map reset the flag a frame later, after every
	/// segment's pass.
	/// </summary>
	void LateUpdate(){
		
		if(mapinstance.isinit){
		destroyobj();
		
		// During init, zhulinobj[0] and [1] are cleared but not refilled.
		if(Parent!=mapinstance.zhulinobj[0]&&Parent!=mapinstance.zhulinobj[1])
		{
			showzhudui(); 
			showguangquan();
		}
		if(Parent==mapinstance.zhulinobj[mapinstance.zhulinobj.Length-1]){
				mapinstance.StartCoroutine("endrefresh");
		}
		}
		if(mapinstance.isguodu&&mapinstance.curmaptype==Maptype.zhulin){
			destroyobj();
		
			
			// During a guodu, only zhulinobj[0] is left empty.
			if(Parent!=mapinstance.zhulinobj[0])
			{
				showzhudui(); 
				showguangquan();
			}
			if(Parent==mapinstance.zhulinobj[mapinstance.zhulinobj.Length-1]){
				mapinstance.StartCoroutine("endrefresh");
			}
		}
		
	}
	
	
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			
			// Segments are recycled only while the forest map type is active.
			if(mapinstance.curmaptype!=Maptype.zhulin) return;
			
			// A new propindex is picked each time the first segment is entered, before this
			// segment refills.
			if(Parent==mapinstance.zhulinobj[0]){
				propindex=Random.Range(0,4);
				
			}
			destroyobj();
			
			UpdateMap();
			
			showzhulinzhangai();
			showguangquan();
			
			if(Parent.tag== "zhulin_keng"){
				mapinstance.mapcount++;
				
			}
			
			// mapcount counts zhulin_keng entries only. For example, with zhulinmax 10, entering a
			// keng segment at count 11 calls guodu, and each further keng entry while zhulin stays
			// active calls it again.
			if(mapinstance.mapcount>mapinstance.zhulinmax&&Parent.tag== "zhulin_keng"){
				mapinstance.guodu();
			}
			
			
		}
	
		
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame. Destroyed references then compare equal to
	/// null in Unity, which the null checks here and in zhujianfall rely on.
	/// </summary>
	private void destroyobj(){
		if(bamboo!=null)
		{
			Destroy(bamboo.gameObject);
		}
		
		if(zhujian!=null)
		{
			Destroy(zhujian.gameObject);
		}
		if(juanzhou!=null)
		{
			Destroy(juanzhou.gameObject);
		}
		
		if(prop!=null){
			Destroy(prop.gameObject);
		}
		if(guangquan!=null){
			Destroy(guangquan.gameObject);
		}
		
		if(reddoor!=null){
			
			Destroy(reddoor.gameObject);
		}
		
	}
	
	private void UpdateMap(){
		
		if(mapinstance.mapcount<mapinstance.zhulinmax){
			// Shifts Parent by the gap between its own "start" child and the followed segment's
			// "end" child, so that start lands on end. Parent then becomes the segment the next
			// one attaches to.
			Parent.position=mapinstance.maptofollow.FindChild("end").position+Parent.position-Parent.FindChild("start").position;
			mapinstance.maptofollow=Parent;
			
			//隐藏水面 确保只隐藏一次即可
			if(mapinstance.mapcount==1&&Parent==mapinstance.zhulinobj[0])
			{
				
				for(int i=0;i<mapinstance.shuimianobj.Length;i++){
					mapinstance.shuimianobj[i].gameObject.SetActiveRecursively(false);	
				}
				
				
			}
			
			
		}else if(mapinstance.mapcount==mapinstance.zhulinmax&&Parent==mapinstance.zhulinobj[0]){
			Parent.position=mapinstance.maptofollow.FindChild("end").position+Parent.position-Parent.FindChild("start").position;
			mapinstance.maptofollow=Parent;
			
			reddoor=Instantiate(mapinstance.door) as Transform;
			reddoor.parent=Parent;
			reddoor.localPosition=new Vector3(3.820152f,-438.6235f,-1544.543f);
			
		}
		
	}
	
	private void showzhulinzhangai(){
		if(mapinstance.mapcount<mapinstance.zhulinmax){
			// zhujian replaces bamboo at two counts, zhulinmax/2-1 and zhulinmax-1, using integer
			// division. For example, zhulinmax 10 gives counts 4 and 9. mapcount is raised only
			// after this runs.
			if(mapinstance.mapcount==(mapinstance.zhulinmax/2-1)||mapinstance.mapcount==(mapinstance.zhulinmax-1)){
				showzhujian();
			}else{
				showzhudui(); 
			}
		}

	}
	
	private void showzhudui(){
		
		if(Parent.tag =="zhulin_direct"){
			
			// Integer Random.Range(2,7) gives 2–6. Init forces 7, which shares the placement used
			// for 3.
			int a=Random.Range(2,7);
			if(mapinstance.isinit) a=7;
			bamboo=Instantiate(mapinstance.bambooarr[a]) as Transform;
			bamboo.parent=Parent;
			
			
			Vector3 propPos;
			
			if(a==2){
				bamboo.localPosition=new Vector3(-1.258789f,-78.35704f,-31.08209f);
				propPos=new Vector3(43.05737f,-80.47612f,217.6772f);
				showprop(propPos);
			}else if(a==3||a==7){
				bamboo.localPosition=new Vector3(-34.07764f,-78.35707f,289.0156f);
				propPos=new Vector3(0f,-80.47612f,217.6772f);
				showprop(propPos);
			}else if(a==4){
				bamboo.localPosition=new Vector3(8.175537f,-77.00714f,193.2732f);
				propPos=new Vector3(-43.41846f,-80.47612f,144.865f);
				showprop(propPos);
			}else if(a==5){
				bamboo.localPosition=new Vector3(3.343994f,-77.17479f,245.7542f);
				propPos=new Vector3(-43.41846f,-80.47612f,217.6772f);
				showprop(propPos);
			}else if(a==6){
				bamboo.localPosition=new Vector3(3.887695f,-77.17479f,392.5151f);
				propPos=new Vector3(0,-80.47612f,217.6772f);
				showprop(propPos);
			}
			
			
		}
		
		if(Parent.tag=="zhulin_keng"){
			// 0–3, one placement per bamboo index.
			int b=Random.Range(0,4);
			
			
			bamboo=Instantiate(mapinstance.bambooarr[b]) as Transform;
			bamboo.parent=Parent;
			
			
			
			if(b==0){
				bamboo.localPosition=new Vector3(2.964844f,21.21149f,232.8164f);
			}else if(b==1){
				bamboo.localPosition=new Vector3(0.9678955f,21.10028f,370.9404f);
			}else if(b==2){
				bamboo.localPosition=new Vector3(-1.954468f,20.54553f, -38.8645f);
			}else if(b==3){
				bamboo.localPosition=new Vector3(-35.90332f, 20.66904f, 261.1475f);
			}
			
		}
	}
	
	
	private void showzhujian(){
		int i=Random.Range(0,2);
		
		zhujian=Instantiate(mapinstance.zhujianarr[i]) as Transform;
		zhujian.parent=Parent;
		if(i==0){
			if(Parent.tag=="zhulin_direct"){
				zhujian.localPosition=new Vector3(685.653f,-314.363f,11.26563f);
			}else if(Parent.tag=="zhulin_keng"){
				zhujian.localPosition=new Vector3(688.07f,-217.143f,-317.071f);
			}
			
			
		}else if(i==1){
			if(Parent.tag=="zhulin_direct"){
				zhujian.localPosition=new Vector3(-685.6558f,-315.216f,404.8099f);
			}else if(Parent.tag=="zhulin_keng"){
				zhujian.localPosition=new Vector3(-685.3f,-217.1432f,316.9661f);
			}
			
		}
		
		// The child renderers are switched off at spawn; zhujianfall later activates the object
		// and plays the sound.
		foreach(Transform t in zhujian){
			t.renderer.enabled=false;
		}
		StartCoroutine("zhujianfall");
	}
	
	
	
	
	private void showguangquan(){
		
		if(Parent.tag=="zhulin_keng"){
			
			guangquan=Instantiate(mapinstance.guangquan) as Transform;
			guangquan.parent=Parent;
			guangquan.localPosition=new Vector3(0,122.1663f,-321.0016f);
			
		}
		
	}
	
	private void showprop(Vector3 propPos){
		
		// Only the segment matching propindex gets a prop, chosen from proparr indices 0–2.
		if(Parent==mapinstance.zhulinobj[propindex]){
			
				prop=Instantiate(mapinstance.proparr[Random.Range(0,3)]) as Transform;
			prop.parent=Parent;
			prop.localPosition=propPos;
			
			
		}
	}
	

	
	//竹剑降落
	IEnumerator zhujianfall(){
		// The delay equals 2200/speed seconds; for example, speed 400 gives 5.5 s, and a faster
		// player gets a shorter wait.
		yield return new WaitForSeconds(5.5f/UserController._this.speed*400f);
		if(zhujian!=null){
			zhujian.gameObject.SetActiveRecursively(true);
			zhujianmusic.Play();
		}
	}
	
}
