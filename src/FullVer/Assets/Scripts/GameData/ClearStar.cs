/*
 * Shows a level-clear star. Start sets the closed texture and hides the effect, and ShowStar, run
 * as a coroutine, waits delay seconds. It then either lights the star with its effect and sound or
 * resets it to closed.
 */
using UnityEngine;
using System.Collections;

public class ClearStar : MonoBehaviour {
	
	public Texture starOpenTexture;
	public Texture starCloseTexture;
	public GUITexture starTexture;
	public GameObject effect;
	public AudioClip soundEffect;	
	public float delay;
	
	void Start () {

		starTexture.texture = starCloseTexture;
		effect.SetActiveRecursively( false);
	}
		
	public IEnumerator ShowStar(bool isOpen)
	{
		yield return new WaitForSeconds( delay);
	
		if(isOpen)
		{
			effect.SetActiveRecursively( true);
			starTexture.texture = starOpenTexture;
			effect.SendMessage("ShowEffect", true);
		
			AudioManager.instance.PlayEffect(soundEffect);
		}else
		{
			starTexture.texture = starCloseTexture;
			effect.SetActiveRecursively( false);	
		}
	}
}
