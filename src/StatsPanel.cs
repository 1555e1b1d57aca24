/*
 * Fills the stats labels each time the panel is enabled. Each best value is the larger of
 * GameManager's in-memory record and the saved PlayerPrefs one, and each last-run value comes
 * straight from GameManager.
 */
using UnityEngine;

public class StatsPanel : MonoBehaviour {
		
	public UILabel highscore;
	public UILabel longestrun;
	public UILabel mostcoins;
	
	public UILabel lasthighscore;
	public UILabel lastlongestrun;
	public UILabel lastmostcoins;
	
	// Use this for initialization
	void Start () {
		Debug.Log(PlayerPrefs.GetInt("maxscore"));
		Debug.Log(PlayerPrefs.GetInt("maxdistance"));
		Debug.Log(PlayerPrefs.GetInt("maxcoin"));
	}
	
	void OnEnable()
	{
		// For example, a maxscore of 120 in memory and 150 saved shows 150.
		highscore.text = Mathf.Max(GameManager.maxscore,PlayerPrefs.GetInt("maxscore")).ToString();
		longestrun.text = Mathf.Max( GameManager.maxdistance ,PlayerPrefs.GetInt("maxdistance")).ToString();
		mostcoins.text = Mathf.Max(GameManager.maxcoin,PlayerPrefs.GetInt("maxcoin")).ToString();
		
		lasthighscore.text = GameManager.score.ToString();
		lastlongestrun.text = GameManager.distance.ToString();
		lastmostcoins.text = GameManager.coin.ToString();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
