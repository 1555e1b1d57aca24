/*
 * Drives the exit confirmation panel. Showing it requests an interstitial ad. Confirming copies
 * the counters, records, shop rates, consumable counts, selected character and per-character
 * ownership from static GameManager, ShopPanel and CharacterManager fields into PlayerPrefs, then
 * quits. Declining slides the panel off to the left and deactivates it once the tween has
 * finished.
 */
using UnityEngine;
using System.Collections;

public class ExitPanel : MonoBehaviour {
	void OnEnable(){
		Adunion4Unity.Instance.showInterstitialAd(4);
	}
	void OnYesClick(){
		PlayerPrefs.SetInt("passed",GameManager.ispassed?1:0);
		PlayerPrefs.SetInt("attractcointimes",GameManager.attractcointimes);
		PlayerPrefs.SetInt("invisibletimes",GameManager.invisibletimes);
		PlayerPrefs.SetInt("doublecointimes",GameManager.doublecointimes);
		PlayerPrefs.SetInt("revivetimes",GameManager.revivetimes);
		PlayerPrefs.SetInt("headstarttimes",GameManager.headstarttimes);
		PlayerPrefs.SetInt("maxscore",GameManager.maxscore);
		PlayerPrefs.SetInt("maxcoin",GameManager.maxcoin);
		PlayerPrefs.SetInt("maxdistance",GameManager.maxdistance);
		PlayerPrefs.SetInt("allcoin",GameManager.allcoin);
		PlayerPrefs.SetInt("invisiblerate",ShopPanel.invisibleandspeedrate);
		PlayerPrefs.SetInt("attractcoinrate",ShopPanel.attractcoinrate);
		PlayerPrefs.SetInt("doublecoinrate",ShopPanel.doublecoinrate);
		PlayerPrefs.SetInt("headstartnum",GameManager.headstartnum);
		PlayerPrefs.SetInt("revivenum",GameManager.revivenum);
		PlayerPrefs.SetInt("selectedcharacterindex",CharacterManager._this.GetCharacterIndex());
		// One key per character index ("characterowned0", "characterowned1", …), each holding that
		// element cast to int.
		for(int i=0;i<CharacterManager.characterowned.Length;i++){
			PlayerPrefs.SetInt("characterowned"+i,(int)CharacterManager.characterowned[i]);
		}
		Application.Quit();
	}
	void OnNoClick(){
		iTween.MoveTo(gameObject,iTween.Hash("islocal",true,"x",-480,"time",0.5));
    	StartCoroutine(   "ExitPanelHide");
	}
	/// <summary>
	/// Waits the same 0.5 s as the slide-out tween, so the panel is deactivated only after it has
	/// left the screen.
	/// </summary>
	IEnumerator ExitPanelHide () {
        yield return new WaitForSeconds (0.5f);
		gameObject.SetActiveRecursively(false);
    }
}
