/*
 * On each left click, rewinds UIJump to its start, samples and plays it, then queues a crossfade
 * back to UIIdle.
 */
using UnityEngine;

public class Testing : MonoBehaviour 
{
	public	Animation ani;
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			ani["UIJump"].time = 0;
			ani.Sample();
			ani.Play("UIJump");
			ani.CrossFadeQueued("UIIdle");
		}
	}
}
