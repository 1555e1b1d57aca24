/*
 * Runs the in-run HUD. Each frame it copies GameManager's score, juanzhou, coin and lap counters
 * into labels, switches the energy button to its tween when the bar is empty, and matches the life
 * icons to life. Button handlers spend revives and head starts, pause and resume, and start
 * energy. Most pop-up texts follow one pattern: activate, place off-screen, tween in over 0.5 s,
 * then a coroutine waits 2.5 s, tweens back out and deactivates once that 0.5 s tween ends.
 * AfterDie hides the controls and opens the save panel; Show321 steps through ready321, then
 * restores the controls and puts GameManager into its saved, running state.
 */
using UnityEngine;
using System.Collections;


public class GamePanel : MonoBehaviour {
	public UILabel label_coin;
	public UILabel label_juanzhou;
	public UILabel label_score;
	public UIFilledSprite filled_energy;
	public UIButton button_energy;
	public GameObject jzstatswindow;
	public GameObject newlapwindow;

	public UILabel label_statscoin;
	public UILabel label_statsjuanzhou;
	public UILabel label_lap;
	public GameObject pausepanel;
	public GameObject savepanel;
	public GameObject[] ready321;
	public UILabel label_revivenum;
	public GameObject life1;
	public GameObject life2;
	public GameObject life3;
	public GameObject smokeEmitter;
	/// <summary>
	/// Assigned in Start, so it stays null until this panel's first Start has run.
	/// </summary>
	public static GamePanel _this;
	public GameObject button_headstart;
	public UILabel label_headstart;
	public GameObject mobile;
	public GameObject trainingarrow;
	public GameObject HideText;
	public GameObject AutoCoinText;
	public GameObject InvisibleAndSpeedText;
	public GameObject DoubleCoinText;
	public GameObject ReviveText;
	public GameObject HeadStartText;
	public  GameObject [] buttons;
	/// <summary>
	/// Resets the HUD for a new run: hides the tutorial and pop-up texts and the countdown entries,
	/// and re-enables the energy button collider and every control in buttons.
	/// </summary>
	void OnEnable(){
		mobile.SetActiveRecursively(false);
		trainingarrow.SetActiveRecursively(false);
		HideText.SetActiveRecursively(false);
		AutoCoinText.SetActiveRecursively(false);
		InvisibleAndSpeedText.SetActiveRecursively(false);
		DoubleCoinText.SetActiveRecursively(false);
		ReviveText.SetActiveRecursively(false);
		HeadStartText.SetActiveRecursively(false);
		button_energy.collider.enabled=true;
		foreach(GameObject button in buttons){
			button.SetActiveRecursively(true);
		}
		
		
		for(int i=0;i<ready321.Length;i++){
			
			ready321[i].SetActiveRecursively(false);
		}
		
		label_revivenum.text=GameManager.revivenum.ToString();
		// The head-start button is hidden here unless ispassed is set, and HideHeadStart removes
		// it 3 s after enable in every case, so it can be pressed only at the start of a run.
		if(!GameManager.ispassed)
		{
			button_headstart.SetActiveRecursively(false);
		}
		
		label_headstart.text=GameManager.headstartnum.ToString();
		

		// The bar starts full for passed players and at 0.125 otherwise. UserEnergy reacts only
		// when fillAmount is exactly 0.
		if(GameManager.ispassed)
		{
			filled_energy.fillAmount=1f;
			
		}else{
			filled_energy.fillAmount=0.125f;
		}
		
		Invoke("HideSmoke",1f);
		Invoke("HideHeadStart",3f);
		
	}
	
	void HideSmoke(){
		smokeEmitter.GetComponent<ParticleSystem>().enableEmission=false;
	}
	void HideHeadStart(){
		button_headstart.SetActiveRecursively(false);
	}
	
	
	void Start () {
		_this=this;
		
		
	}
	
	/// <summary>
	/// Holds the Jump clip time between OnPauseClick and OnResumeClick.
	/// </summary>
	public static float time;
	
	// Update is called once per frame
	void Update () {
		label_score.text=GameManager.score.ToString();
		
		label_juanzhou.text=GameManager.juanzhou.ToString();
		
		label_coin.text=GameManager.coin.ToString();
		label_statsjuanzhou.text=GameManager.juanzhou.ToString();
		// The stats window shows juanzhou times 10; for example, 3 shows 30.
		label_statscoin.text=(GameManager.juanzhou*10).ToString();
		label_lap.text=GameManager.lap.ToString();
		UserEnergy();
		Setlifebar();
		
	}
	
	
	
	public void AfterDie(){
		StartCoroutine("Showsavepanel");
	}
	/// <summary>
	/// The controls go away at once, and the save panel appears 1 s later.
	/// </summary>
	IEnumerator Showsavepanel(){
		
		button_energy.collider.enabled=false;
		foreach(GameObject button in buttons){
			button.SetActiveRecursively(false);
		}
		yield return new WaitForSeconds(1f);
		savepanel.SetActiveRecursively(true);
		
	}
	
	void OnPauseClick(){
		GameManager.ispaused=true;
        // The Jump clip time is saved before Stop rewinds it, so resume can continue the animation
        // from the same point.
        time=UserController._this.anim["Jump"].time ;
        UserController._this.anim.Stop();
		GameManager.pausedtime=Time.time;
		pausepanel.SetActiveRecursively(true);
		pausepanel.transform.localPosition=new Vector3(480,0,0);	
		iTween.MoveTo(pausepanel,iTween.Hash("islocal",true,"x",0,"time",.5f));
	}
	
	void OnResumeClick(){
		GameManager.ispaused=false;
		UserController._this.anim["Jump"].time=time;
		// The paused span is left out of the run's time.
		GameManager.gamestarttime+=Time.time-GameManager.pausedtime;
		pausepanel.SetActiveRecursively(false);
	}
	
	void OnReviveClick(){
		
		// Needs at least one revive. Only the first use ever (revivetimes 0) shows the tutorial
		// text, since revivetimes is then raised above 0.
		if(GameManager.revivenum>=1){
			GameManager.revivenum--;
			label_revivenum.text=GameManager.revivenum.ToString();
			GameManager.isrevive=true;
		
			
			GameManager.revivestarttime=Time.time;
			if(GameManager.revivetimes==0)
			{
				ShowReviveText();
				GameManager.revivetimes++;
			}
		}
		
	}
	void ShowReviveText(){
		ReviveText.SetActiveRecursively(true);
		ReviveText.transform.localPosition=new Vector3(460,265,0);
		iTween.MoveTo(ReviveText,iTween.Hash("islocal",true,"x",0,"time",.5f));
		StartCoroutine("HideReviveText");
	}
	
	IEnumerator HideReviveText(){
			yield return new WaitForSeconds(2.5f);
			iTween.MoveTo(ReviveText,iTween.Hash("islocal",true,"x",460,"time",.5f));
			yield return new WaitForSeconds(0.5f);
			ReviveText.SetActiveRecursively(false);
	}
	
	void OnHeadStartClick(){
		

		// A head start consumes one charge and multiplies the player's speed by 1.5, for example
		// 10 to 15. The first use ever also shows the tutorial text.
		if(GameManager.headstartnum>=1){
			GameManager.headstartnum--;
			GameManager.isheadstart=true;
			GameManager.headstartstarttime=Time.time;
			UserController._this.speed*=1.5f;
			button_headstart.SetActiveRecursively(false);
			
			if(GameManager.headstarttimes==0)
			{
				ShowHeadStartText();
				GameManager.headstarttimes++;
			}
		}
		
		
		
		
	}
	
	void ShowHeadStartText(){
		HeadStartText.SetActiveRecursively(true);
		HeadStartText.transform.localPosition=new Vector3(460,265,0);
		iTween.MoveTo(HeadStartText,iTween.Hash("islocal",true,"x",0,"time",.5f));
		StartCoroutine("HideHeadStartText");
	}
	
	IEnumerator HideHeadStartText(){
			yield return new WaitForSeconds(2.5f);
			iTween.MoveTo(HeadStartText,iTween.Hash("islocal",true,"x",460,"time",.5f));
			yield return new WaitForSeconds(0.5f);
			HeadStartText.SetActiveRecursively(false);
	}
	
	
	void UserEnergy(){
		// Uses an exact float compare, so a bar that stops slightly above 0 never hides itself or
		// starts the button tween.
		if(filled_energy.fillAmount==0)
		{
			if(filled_energy.gameObject.active){
				filled_energy.gameObject.SetActiveRecursively(false);
				
			}
			
			button_energy.GetComponent<TweenScale>().enabled=true;
		}
	}
	
	/// <summary>
	/// Refills the bar and starts the energy timer. If the training arrow is showing, this click
	/// also ends the tutorial: the game is unpaused, ispassed is set, and HideText slides in for
	/// its 2.5 s.
	/// </summary>
	void OnEnergyClick(){
		button_energy.GetComponent<TweenScale>().enabled=false;
		
		filled_energy.gameObject.SetActiveRecursively(true);
		filled_energy.fillAmount=1f;
		GameManager.isenergy=true;
		GameManager.energystarttime=Time.time;
		
		if(trainingarrow.active)
		{
			trainingarrow.SetActiveRecursively(false);
			
			GameManager.ispaused=false;
			
			GameManager.ispassed=true;
			
			
			HideText.SetActiveRecursively(true);
			HideText.transform.localPosition=new Vector3(175,150,0);
			iTween.MoveTo(HideText,iTween.Hash("islocal",true,"x",0,"time",.5f));
			StartCoroutine("Hidehidetext");
			
		}
	}
	
	IEnumerator Hidehidetext(){
		yield return new WaitForSeconds(2.5f);
		iTween.MoveTo(HideText,iTween.Hash("islocal",true,"x",175,"time",.5f));
		yield return new WaitForSeconds(0.5f);
		HideText.SetActiveRecursively(false);
		
	}
	
	public void ShowAutoCoinText(){
		AutoCoinText.SetActiveRecursively(true);
		AutoCoinText.transform.localPosition=new Vector3(380,100,0);
		iTween.MoveTo(AutoCoinText,iTween.Hash("islocal",true,"x",-70,"time",.5f));
		StartCoroutine("HideAutocointext");
	}
	
	
	IEnumerator HideAutocointext(){
		yield return new WaitForSeconds(2.5f);
		iTween.MoveTo(AutoCoinText,iTween.Hash("islocal",true,"x",380,"time",.5f));
		yield return new WaitForSeconds(0.5f);
		AutoCoinText.SetActiveRecursively(false);
	}
	
	public void ShowInvisibleAndSpeedText(){
		InvisibleAndSpeedText.SetActiveRecursively(true);
		InvisibleAndSpeedText.transform.localPosition=new Vector3(460,265,0);
		iTween.MoveTo(InvisibleAndSpeedText,iTween.Hash("islocal",true,"x",0,"time",.5f));
		StartCoroutine("HideInvisibleAndSpeedText");
	}
	
	IEnumerator HideInvisibleAndSpeedText(){
		yield return new WaitForSeconds(2.5f);
		iTween.MoveTo(InvisibleAndSpeedText,iTween.Hash("islocal",true,"x",460,"time",.5f));
		yield return new WaitForSeconds(0.5f);
		InvisibleAndSpeedText.SetActiveRecursively(false);
	}
	
	public void ShowDoubleCoinText(){
		DoubleCoinText.SetActiveRecursively(true);
		DoubleCoinText.transform.localPosition=new Vector3(460,265,0);
		iTween.MoveTo(DoubleCoinText,iTween.Hash("islocal",true,"x",9,"time",.5f));
		StartCoroutine("HideDoubleCoinText");
	}
	
	IEnumerator HideDoubleCoinText(){
		yield return new WaitForSeconds(2.5f);
		iTween.MoveTo(DoubleCoinText,iTween.Hash("islocal",true,"x",460,"time",.5f));
		yield return new WaitForSeconds(0.5f);
		DoubleCoinText.SetActiveRecursively(false);	
	}
	
	void Setlifebar(){
		// A life value outside 0–3 leaves the icons as they were.
		if(GameManager.life==0){
			life1.SetActiveRecursively(false);
			life2.SetActiveRecursively(false);
			life3.SetActiveRecursively(false);
		}else if(GameManager.life==1){
			life1.SetActiveRecursively(true);
			life2.SetActiveRecursively(false);
			life3.SetActiveRecursively(false);
		}else if(GameManager.life==2){
			life1.SetActiveRecursively(true);
			life2.SetActiveRecursively(true);
			life3.SetActiveRecursively(false);
		}else if(GameManager.life==3){
			life1.SetActiveRecursively(true);
			life2.SetActiveRecursively(true);
			life3.SetActiveRecursively(true);
		}
		
	}
	
	
	/// <summary>
	/// Snaps the window to the origin and tweens it down to y -200. HideJzStats starts tweening it
	/// back 1 s after the call, so it rests for about 0.5 s.
	/// </summary>
	public void ShowJzStats () {
		
		jzstatswindow.transform.localPosition=Vector3.zero;
		
		iTween.MoveTo(jzstatswindow,iTween.Hash("islocal",true,"y",-200,"time",.5f));
		
		StartCoroutine("HideJzStats");
		

	
	}
	IEnumerator HideJzStats () {
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(jzstatswindow,iTween.Hash("islocal",true,"y",0,"time",.5f));
	}
	
	public void ShowNewLap () {
		newlapwindow.transform.localPosition=Vector3.zero;
		
		iTween.MoveTo(newlapwindow,iTween.Hash("islocal",true,"y",-200,"time",.5f));
		
		StartCoroutine("HideNewLap");
		
		
	}
	IEnumerator HideNewLap () {
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(newlapwindow,iTween.Hash("islocal",true,"y",0,"time",.5f));
		
	}
	
	public void Show321(){
		StartCoroutine("Go321");
		
	}
	
	/// <summary>
	/// Reads ready321[2], [1] and [0], so the array needs at least three entries. The sequence
	/// starts 0.5 s after the call and shows each entry for 1 s, for 3.5 s in all, before the
	/// controls come back.
	/// </summary>
	IEnumerator Go321(){
		int i=0;
		while(i<ready321.Length){
			ready321[i].SetActiveRecursively(false);
			
			i++;
		}
		
		yield return new WaitForSeconds(0.5f);
		ready321[2].SetActiveRecursively(true);
		
		yield return new WaitForSeconds(1f);
		ready321[2].SetActiveRecursively(false);
		ready321[1].SetActiveRecursively(true);
		
		yield return new WaitForSeconds(1f);
		ready321[1].SetActiveRecursively(false);
		ready321[0].SetActiveRecursively(true);
		
		yield return new WaitForSeconds(1f);
		ready321[0].SetActiveRecursively(false);
		
		button_energy.collider.enabled=true;
		
		foreach(GameObject button in buttons){
			button.SetActiveRecursively(true);
		}
		
			// Run state is set only after the countdown, together with the issaved flag and its
			// start time.
			GameManager.animstate=AnimState.run;
			GameManager.issaved=true;
			GameManager.savedstarttime=Time.time;
		
	}
	
}
