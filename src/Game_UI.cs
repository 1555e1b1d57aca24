using UnityEngine;

public class Game_UI : MonoBehaviour {
	public static Game_UI _this;
	public GameObject[] UIPlayers;
	
	void Awake () {
		_this=this;
	}
	
	/// <summary>
	/// The inverse of CharacterManager.GetCharacterIndex; any other value falls back to girl2.
	/// </summary>
	public CharacterType GetCharacterType(int index)
	{
		if(index==0){
			return CharacterType.none;
		}
		else if(index==1)
		{
			return CharacterType.boy12;
		}
		else if(index==2)
		{
			return CharacterType.boy21;
		}
		else if(index==3)
		{
			return CharacterType.boy22;
		}
		else if(index==4)
		{
			return CharacterType.girl1;
		}
		else
		{
			return CharacterType.girl2;
		}
	}
	
	/// <summary>
	/// Starts a run: the menu character gives way to the chosen model on the track.
	/// </summary>
	public void InitGame()
	{
		CharacterManager.uiplayer.SetActiveRecursively(false);
		StartPanel._this.gamepanel.SetActiveRecursively(true);
		CharacterManager._this.ShowSelectCharacter();
		GameManager._this.InitUserPos();
		GameManager._this.InitMap();
		GameManager._this.ResetStats();
		GameManager.gamestarttime=Time.time;
		GameManager.ispaused=false;
		GameManager.animstate=AnimState.run;
		GameManager.ingame=true;
	}
}
