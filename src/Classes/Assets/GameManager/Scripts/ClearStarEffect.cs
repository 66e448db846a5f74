/*
 * Plays a frame-by-frame texture animation on a GUITexture. ShowEffect(true) shows the first frame
 * and starts the clock. Update then advances one frame every timeRate seconds and deactivates the
 * object after the last frame.
 */
using UnityEngine;

public class ClearStarEffect : MonoBehaviour {

	public Texture[] effects;
	public float timeRate=0.1f;
	GUITexture guiTexture;
	
	float timeSum = 0;
	bool onStart = false;
	int index = 0;
	void Awake()
	{
		guiTexture = gameObject.GetComponent<GUITexture>();
	}
	
	void Update()
	{ 
		if(onStart)
		{
			timeSum += Time.deltaTime;
			if(timeSum > timeRate)
			{
				// Subtracting instead of zeroing keeps leftover time. For example, timeRate 0.1
				// with timeSum 0.13 leaves 0.03 toward the next frame, and at most one frame
				// advances per Update.
				timeSum -= timeRate;
				if(++index < effects.Length)
				{
					guiTexture.texture = effects[index];
				}
				else
				{
					onStart = false;
					gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	void ShowEffect(bool isShow)
	{
		if(isShow)
		{
			guiTexture.texture = effects[0];
			guiTexture.gameObject.SetActiveRecursively(true);
			index = 0;
			timeSum = 0;
			onStart = true;
		}
		else
		{
			guiTexture.gameObject.SetActiveRecursively(false);
			onStart = false;
		}
	}
}
