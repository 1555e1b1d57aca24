/*
 * Drives the shop card for slot 4, type girl1. It keeps the buy, select and selected buttons in
 * step with CharacterManager and spends GameManager.allcoin on a purchase.
 */
using UnityEngine;

public class select5 : MonoBehaviour {

	public GameObject button_buy;
	public UILabel label_price;
	public GameObject button_select;
	public GameObject button_selected;
	public UILabel label_coin;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
			button_select.SetActiveRecursively(false);
		button_selected.SetActiveRecursively(false);
		// Shows the select button only if slot 4 is already owned as girl1.
		if( CharacterManager.characterowned[4] == CharacterType.girl1 )
		{
			button_select.SetActiveRecursively(true);
		}
		
		if(CharacterManager.selectedcharacter == CharacterType.girl1)
		{
			button_selected.SetActiveRecursively(true);
		}
	}
	// Update is called once per frame
	void Update () {
			
			// If another card has changed the selection, this card falls back to its select
			// button.
			if(button_selected.active && CharacterManager.selectedcharacter != CharacterType.girl1)
			{
				button_selected.SetActiveRecursively(false);
				button_select.SetActiveRecursively(true);
			}
	}
	
	void OnBuyClick()
	{
		// Buying needs slot 4 unowned and enough coins, for example 600 coins against a price of
		// 450 leaves 150.
		if(CharacterManager.characterowned [4] != CharacterType.girl1 && GameManager.allcoin>=int.Parse(label_price.text))
		{
			button_select.SetActiveRecursively(true);
			GameManager.allcoin -= int.Parse(label_price.text);
			label_coin.text = GameManager.allcoin.ToString();
			CharacterManager.characterowned [4] = CharacterType.girl1;
			
		}
	}
	
	void OnSelectClick()
	{
		button_selected.SetActiveRecursively(true);
		CharacterManager.selectedcharacter = CharacterType.girl1;
	}
}
