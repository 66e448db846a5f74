/*
 * Loads the Title scene as soon as it starts; Update does nothing.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel("Title");
	}
	
	void Update()
	{
		
	}
}
