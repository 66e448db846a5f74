/*
 * Keeps the animated sprite hidden until a PlayDelayAni(delay) message arrives. Once delay seconds
 * of frame time have passed after that, it enables the renderer and calls Play.
 */
using UnityEngine;

public class PlayDelay : MonoBehaviour
{
	private tk2dAnimatedSprite ani;
	private float timeSum = 0;
	private float timeRate = 0;
	private bool onStart = false;
	
	void Awake()
	{
		ani = gameObject.GetComponent<tk2dAnimatedSprite>();
	}
	
	void Start()
	{	
		ani.renderer.enabled = false;
	}
	
	void PlayDelayAni(float delay)
	{
		onStart = true;
		timeRate = delay;
	}
	
	void Update ()
	{	
		if(onStart)
		{
			timeSum += Time.deltaTime;
			
			if(timeSum >= timeRate)
			{
				ani.renderer.enabled = true;
				ani.Play();
			}			
		}
	}
}
