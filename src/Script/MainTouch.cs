/*
 * MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;

public class MainTouch : MonoBehaviour
{
	
	private void Start()
	{
	}
	
	private void Update()
	{
		
	}
}
