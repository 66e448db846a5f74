/*
 * Adds up frame time and, once delay seconds have passed, asks the WindowManager to load MainMenu.
 */
using UnityEngine;

public class TouchScreen_LoadMain : MonoBehaviour
{
	public float delay;
	private float timeSum = 0;
	
	void Update()
	{
		timeSum += Time.deltaTime;
		
		if(timeSum >= delay)
		{
			GameObject wm = GameObject.FindGameObjectWithTag("WindowManager");
			wm.SendMessage("LoadLevel", "MainMenu");
		}
	}
}
