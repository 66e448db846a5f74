/*
 * On Awake, deactivates this object and its children when isAppear is set, and activates them
 * otherwise.
 */
using UnityEngine;

public class Lite_Appear : MonoBehaviour
{
	public bool isAppear;
	
	void Awake()
	{
		if(isAppear)
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			gameObject.SetActiveRecursively(true);
		}
	}	
}
