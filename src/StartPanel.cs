/*
 * Runs the start screen. It shows the saved UI character, loads the selected and owned character
 * types from PlayerPrefs into CharacterManager, and handles the play, dojo and exit buttons by
 * sliding panels along local x with iTween. Game_UI._this must already be set before Start or
 * OnEnable runs, because both index its UIPlayers array.
 */
using UnityEngine;
using System.Collections;

public class StartPanel : MonoBehaviour {

	public GameObject exitpanel;
	public GameObject selectpanel_bg;
	public GameObject selectpanel_clip;
	public GameObject gamepanel;
	/// <summary>
	/// Static handle to this panel, assigned in Start.
	/// </summary>
	public static StartPanel _this;
	
	void Start () 
	{
		_this = this;	

		// Hides every UI character so that only the one at the saved index shows. GetInt returns 0
		// for a missing key, so a fresh install shows index 0.
		for(int i = 0; i<Game_UI._this.UIPlayers.Length; i++)
		{
			Game_UI._this.UIPlayers[i].SetActiveRecursively(false);	
		}
	
		CharacterManager.uiplayer = Game_UI._this.UIPlayers[PlayerPrefs.GetInt("selectedcharacterindex")];
		
		CharacterManager.uiplayer.SetActiveRecursively(true);
		
		CharacterManager.selectedcharacter = Game_UI._this.GetCharacterType(PlayerPrefs.GetInt("selectedcharacterindex"));
		
		for(int i = 0 ;i<CharacterManager.characterowned.Length;i++)
		{
			
			// Slot i reads the keys characterowned0, characterowned1 and so on, and Game_UI turns
			// each value into a type.
			CharacterManager.characterowned[i] =(Game_UI._this.GetCharacterType ( PlayerPrefs.GetInt("characterowned" + i) ));
			
		}
	}

	
	
	void OnEnable () {
			for(int i =0; i<Game_UI._this.UIPlayers.Length; i++)
		{
			Game_UI._this.UIPlayers[i].SetActiveRecursively(false);	
		}
			Game_UI._this.UIPlayers[PlayerPrefs.GetInt("selectedcharacterindex")].SetActiveRecursively(true);	
		  Game_UI._this.UIPlayers[PlayerPrefs.GetInt("selectedcharacterindex")].animation.CrossFade("UIIdle");
			
	}
	void OnPlayClick()
	{
		iTween.MoveTo(gameObject,iTween.Hash("islocal",true,"x",-480,"time",0.5f));
		// Waits the same 0.5 s as the slide, so the panel is deactivated only after it has left
		// the view.
		StartCoroutine("HideStartPanel");
		
        Game_UI._this.InitGame();
	}
	
	IEnumerator HideStartPanel()
	{
		yield return new WaitForSeconds(0.5f);
	
		gameObject.SetActiveRecursively(false);
	}
	
	void OnDojoClick()
	{
		selectpanel_bg.SetActiveRecursively(true);
		selectpanel_clip.SetActiveRecursively(true);
		
		// Both select panels start at x 480, off the right edge, and slide in to 0 while this
		// panel slides out.
		selectpanel_bg.transform.localPosition = new Vector3(480,0,0);
		selectpanel_clip.transform.localPosition = new Vector3(480,0,-5);
		selectpanel_clip.GetComponent<UIPanel>().clipRange = new Vector4(0,0,480,0);
		iTween.MoveTo(selectpanel_bg,iTween.Hash("islocal",true,"x",0,"time",0.5f));
		iTween.MoveTo(selectpanel_clip,iTween.Hash("islocal",true,"x",0,"time",0.5f));
		
		Game_UI._this.UIPlayers[PlayerPrefs.GetInt("selectedcharacterindex")].SetActiveRecursively(false);	
		
		iTween.MoveTo(gameObject,iTween.Hash("islocal",true,"x",-480,"time",0.5f));
		StartCoroutine("HideStartPanel");
	}
	
	void OnExitPlay()
	{
		
		exitpanel.SetActiveRecursively(true);
		exitpanel.transform.localPosition = new Vector3(480,0,-5);
		iTween.MoveTo(exitpanel,iTween.Hash("islocal",true,"x",0,"time",0.5f));
	}
}
