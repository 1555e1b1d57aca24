// Small replacement of the NGUI widgets that the menus use, not NGUI itself: labels, a filled
// sprite, buttons, a clipping panel and the two tweens. Written from the scripts' calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIFilledSprite : MonoBehaviour
{
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class TweenScale : MonoBehaviour { }

// Moves its object from "from" to "to" over duration each time it is enabled, then sends
// callWhenFinished to eventReceiver and disables itself.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float began;

	void OnEnable()
	{
		began = Time.time;
		transform.localPosition = from;
	}

	void Update()
	{
		float f = duration > 0 ? (Time.time - began) / duration : 1f;
		if (f < 1f)
		{
			transform.localPosition = from + (to - from) * f;
			return;
		}
		transform.localPosition = to;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
	}
}
