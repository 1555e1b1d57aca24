/*
 * Tracks the chosen character in static fields and shows the matching player model.
 * ShowSelectCharacter hides every model in playerarr and then activates the one whose index equals
 * the selected enum value. It then finds the Player-tagged object and passes its child Animation
 * to UserController, so UserController._this must already be set.
 */
using UnityEngine;
public enum CharacterType{
	none=0,boy12,boy21,boy22,girl1,girl2,
};

public class CharacterManager : MonoBehaviour {
	public static CharacterType[] characterowned=new CharacterType[6];
	
	public static CharacterType selectedcharacter;

	/// <summary>
	/// Order must follow the enum, so index i holds the model for enum value i. This means at least
	/// six entries.
	/// </summary>
	public GameObject[] playerarr;
	public static GameObject uiplayer;
	
	public static CharacterManager _this;
	// Use this for initialization
	void Start () {
		// _this is assigned in Start, so other scripts can't reach it before then.
		_this=this;
	}
	
	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowSelectCharacter()
	{
		for(int i=0;i<playerarr.Length;i++){
			playerarr[i].SetActiveRecursively(false);
		}
		if(selectedcharacter==CharacterType.none){
			playerarr[0].SetActiveRecursively(true);
		}
		else if(selectedcharacter==CharacterType.boy12)
		{
			playerarr[1].SetActiveRecursively(true);
		}
		else if(selectedcharacter==CharacterType.boy21)
		{
			playerarr[2].SetActiveRecursively(true);
		}
		else if(selectedcharacter==CharacterType.boy22)
		{
			playerarr[3].SetActiveRecursively(true);
		}
		else if(selectedcharacter==CharacterType.girl1)
		{
			playerarr[4].SetActiveRecursively(true);
		}
		else if(selectedcharacter==CharacterType.girl2)
		{
			playerarr[5].SetActiveRecursively(true);
		}
		
		// This runs after activation, so the model just shown supplies the animation
		// UserController drives.
		GameObject player=GameObject.FindWithTag("Player");
		Animation anim=player.GetComponentInChildren<Animation>();
		UserController._this.anim=anim;
	}
	
	/// <summary>
	/// Returns the enum's integer value; for example, girl1 gives 4. Any unlisted value falls
	/// through to 5.
	/// </summary>
	public int GetCharacterIndex()
	{
		if(selectedcharacter==CharacterType.none){
			return 0;
		}
		else if(selectedcharacter==CharacterType.boy12)
		{
			return 1;
		}
		else if(selectedcharacter==CharacterType.boy21)
		{
			return 2;
		}
		else if(selectedcharacter==CharacterType.boy22)
		{
			return 3;
		}
		else if(selectedcharacter==CharacterType.girl1)
		{
			return 4;
		}
		else
		{
			return 5;
		}
	}
}
