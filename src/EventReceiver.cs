/*
 * Each frame, gives this object's TweenPosition the "uiplayer"-tagged object as its receiver when
 * it has none.
 */
using UnityEngine;

public class EventReceiver : MonoBehaviour {
	TweenPosition tp;
	void Update () {
		tp = gameObject.GetComponent<TweenPosition>();
		if(tp.eventReceiver==null){
			tp.eventReceiver = GameObject.FindWithTag("uiplayer");
		}
	}
	
}
