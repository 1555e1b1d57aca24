/*
 * Drives the shop card for character slot 0, whose type is CharacterType.none. It spends
 * GameManager.allcoin to buy the slot and marks the slot as selected, sharing CharacterManager
 * state with the other five cards.
 */
using UnityEngine;

public class select1 : MonoBehaviour {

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
		label_coin.text = GameManager.allcoin.ToString();
		button_select.SetActiveRecursively(false);
		button_selected.SetActiveRecursively(false);
		// Select shows only when slot 0 is owned, and selected shows only when this type is the
		// current choice.
		if( CharacterManager.characterowned [0] == CharacterType.none)
		{
			button_select.SetActiveRecursively(true);
		}
		
		if(CharacterManager.selectedcharacter == CharacterType.none)
		{
			button_selected.SetActiveRecursively(true);
		}
	}
	// Update is called once per frame
	void Update () {
			
			// Another card has taken the selection, so this card swaps back to the plain select
			// button.
			if(button_selected.active && CharacterManager.selectedcharacter != CharacterType.none)
			{
				button_selected.SetActiveRecursively(false);
				button_select.SetActiveRecursively(true);
			}
	}
	
	void OnBuyClick()
	{
		// The price is parsed from the label text, which must hold an integer. For example, 500
		// coins with a price of 300 leave 200.
		if(CharacterManager.characterowned [0] != CharacterType.none && GameManager.allcoin>=int.Parse(label_price.text))
		{
			button_select.SetActiveRecursively(true);
			GameManager.allcoin -= int.Parse(label_price.text);
			label_coin.text = GameManager.allcoin.ToString();
			CharacterManager.characterowned [0] = CharacterType.none;
		}
	}
	
	void OnSelectClick()
	{
		button_selected.SetActiveRecursively(true);
		CharacterManager.selectedcharacter = CharacterType.none;
	}
}
