/*
 * Builds the game-over screen when it is enabled. It ends the run, raises the in-memory best coin,
 * score and distance to this run's values where higher, and fills the labels with the run's
 * values, the best score and the elapsed time as zero-padded hours, minutes and seconds.
 * Getformattime must run before the time labels are set, since it fills the string fields they
 * read.
 */
using UnityEngine;

public class GameOverPanel : MonoBehaviour {
	public GameObject StartPanel;
	public UILabel yourscore;
	public UILabel highscore;
	
	public UILabel label_hour;
	public UILabel label_minute;
	public UILabel label_second;
	
	
	
	private string hourstr="";
	private string minutestr="";
	private string secondstr="";
	public UILabel distance;
	public UILabel coin;
	void OnEnable () {
		GameManager.ingame=false;
		if(GameManager.coin>GameManager.maxcoin)
		{
			GameManager.maxcoin=GameManager.coin;
		}
		
		if(GameManager.score>GameManager.maxscore)
		{
			GameManager.maxscore=GameManager.score;
		}
		
		if(GameManager.distance>GameManager.maxdistance)
		{
			GameManager.maxdistance=GameManager.distance;
		}
		Getformattime();
		
		label_hour.text=hourstr;
		label_minute.text=minutestr;
		label_second.text=secondstr;
		
		yourscore.text=GameManager.score.ToString();
        // Takes the larger of the saved and in-memory best; this launch's best is saved only on exit.
        highscore.text=Mathf.Max(PlayerPrefs.GetInt("maxscore"),GameManager.maxscore).ToString();
		distance.text=GameManager.distance.ToString();
		coin.text=GameManager.coin.ToString();
		Adunion4Unity.Instance.showInterstitialAd(3);
	}
	
	void Getformattime(){
		// Whole seconds since gamestarttime, truncated. For example, 3725 gives hour 1, minute
		// 3725%3600/60 = 2 and miao 5, which display as 01, 02, 05. Hours of 100 or more show
		// three digits.
		int second=(int)( Time.time-GameManager.gamestarttime );
		int hour=second/3600;
		int minute=second%3600/60;
		int miao=second%3600%60;
		
		if(hour<10)
		{
			hourstr="0"+hour;	
		}else{
			hourstr=hour.ToString();
		}
		
		if(minute<10)
		{
			minutestr="0"+minute;	
		}else{
			minutestr=minute.ToString();
		}
		
		
		
		if(miao<10)
		{
			secondstr="0"+miao;	
		}else{
			secondstr=miao.ToString();
		}
		
	}
	
}
