/*
 * Starts the "main" background track when this object starts; Update does nothing.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour
{
	void Start()
	{
		AudioManager.instance.PlayBGM("main");
	}
	
	void Update()
	{
		
	}
}
