using UnityEngine;

public class ShopPanel : MonoBehaviour {
	public static int attractcoinrate;
	public static int doublecoinrate;
	public static int invisibleandspeedrate;
}
